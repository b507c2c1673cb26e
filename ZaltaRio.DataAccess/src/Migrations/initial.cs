/*
 * Defines the first Entity Framework 6 migration, which builds the whole starting schema. Up
 * creates nineteen tables with their primary keys, then four indexes, then three cascading foreign
 * keys, and Down removes all of it in reverse. The class is partial: its other part implements
 * IMigrationMetadata, giving the migrations runner a fixed Id to record as applied, a null Source,
 * and a Target model snapshot read from the class's resources. The runner calls Up when moving the
 * database to this migration and Down when rolling back past it, so the two methods must stay
 * mirror images of each other.
 */
namespace ZaltaRio.DataAccess.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class initial : DbMigration
    {
        /// <summary>
        /// Steps run in a set order: every CreateTable first, then CreateIndex, then AddForeignKey,
        /// because a foreign key can only be added once both of its tables exist. Any table, index
        /// or key added here needs a matching drop in Down, or rollback leaves it behind.
        /// </summary>
        public override void Up()
        {
            // Composite key: ID and Bar_code are both required, and only the pair must be unique.
            // The same ID may therefore appear in several rows as long as each has a different
            // Bar_code, so ID "A1" with two distinct barcodes gives two rows.
            CreateTable(
                "dbo.Art3x",
                c => new
                    {
                        ID = c.String(nullable: false, maxLength: 10),
                        Bar_code = c.String(nullable: false, maxLength: 14),
                        plu_naziv = c.String(maxLength: 25),
                        ID_drugi = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => new { t.ID, t.Bar_code });

            // Sifra is the key but has no identity option, so the inserting code must supply each
            // value, and a duplicate Sifra fails on insert. Cena and Zalihe use precision 8, scale
            // 2, which caps them at 999999.99, and Rabat's (5,2) caps it at 999.99. A value with
            // more digits before the point is rejected by the database.
            CreateTable(
                "dbo.ArtikliFP",
                c => new
                    {
                        Sifra = c.Int(nullable: false),
                        Artikal = c.String(maxLength: 13),
                        NazivArtikla = c.String(maxLength: 50),
                        JM = c.String(maxLength: 3),
                        Tarifa = c.String(maxLength: 4),
                        Cena = c.Decimal(precision: 8, scale: 2),
                        Barkod = c.String(maxLength: 13),
                        PLU = c.Int(),
                        Zalihe = c.Decimal(precision: 8, scale: 2),
                        Marker = c.Boolean(nullable: false),
                        SlobodnaCena = c.Boolean(nullable: false),
                        Decimale = c.Boolean(nullable: false),
                        Kategorija = c.Int(),
                        Rabat = c.Decimal(precision: 5, scale: 2),
                        Unos_L = c.String(maxLength: 1),
                        PluVaga = c.Int(),
                        Tip = c.Short(),
                    })
                .PrimaryKey(t => t.Sifra);

            // ID is an identity column, so the database assigns it on insert and callers leave it
            // unset. Ulaz and Izlaz are decimal(19,4): up to fifteen digits before the point and
            // four after, so a value such as 12.3456 fits exactly.
            CreateTable(
                "dbo.Depozit",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Datum = c.DateTime(),
                        Ulaz = c.Decimal(precision: 19, scale: 4),
                        Izlaz = c.Decimal(precision: 19, scale: 4),
                        Opis = c.String(maxLength: 20),
                        FCDC = c.String(maxLength: 36),
                        Operater = c.String(maxLength: 3),
                        Kasa = c.String(maxLength: 3),
                    })
                .PrimaryKey(t => t.ID);

            // Sifra, a required two-character string, is the primary key. Id is a separate
            // identity column that the database fills but that is not part of the key, so rows are
            // identified by Sifra, which the caller must supply. Every other column is an optional
            // string capped at the maxLength shown.
            CreateTable(
                "dbo.Firma",
                c => new
                    {
                        Sifra = c.String(nullable: false, maxLength: 2),
                        Id = c.Int(nullable: false, identity: true),
                        Firma = c.String(maxLength: 150),
                        Ime = c.String(maxLength: 255),
                        Mesto = c.String(maxLength: 20),
                        Adresa = c.String(maxLength: 50),
                        ZiroRacun = c.String(maxLength: 50),
                        Telefon = c.String(maxLength: 50),
                        Slika = c.String(maxLength: 100),
                        Baza = c.String(maxLength: 250),
                        MaticniBroj = c.String(maxLength: 15),
                        RegBroj = c.String(maxLength: 15),
                        SifraDelatnosti = c.String(maxLength: 6),
                        Fax = c.String(maxLength: 20),
                        PIB = c.String(maxLength: 13),
                        SifraPoslovnice = c.String(maxLength: 3),
                        ZiroRacun1 = c.String(maxLength: 22),
                        ZiroRacun2 = c.String(maxLength: 22),
                        ZiroRacun3 = c.String(maxLength: 22),
                        Banka = c.String(maxLength: 30),
                        Banka1 = c.String(maxLength: 30),
                        Banka2 = c.String(maxLength: 30),
                        Banka3 = c.String(maxLength: 30),
                        Opstina = c.String(maxLength: 30),
                        Direktor = c.String(maxLength: 50),
                        PIBRadnika = c.String(maxLength: 13),
                        email = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.Sifra);

            // Header table for the Izlaz rows. Broj is its key and is not generated, so each new
            // row needs a caller-chosen number, and Izlaz rows link to it through the foreign key
            // added near the end of Up. Placeno, Knjizeno and ok are non-nullable booleans, so an
            // insert must give them values. Kurs and Doplata are decimal(10,4), allowing at most
            // six digits before the point.
            CreateTable(
                "dbo.Izlaz0",
                c => new
                    {
                        Broj = c.Int(nullable: false),
                        Iznos = c.Decimal(precision: 19, scale: 4),
                        Partner = c.String(maxLength: 6),
                        Datum = c.DateTime(),
                        Valuta = c.DateTime(),
                        Placanje = c.Int(),
                        SysDatum = c.DateTime(),
                        Objekat = c.String(maxLength: 3),
                        Placeno = c.Boolean(nullable: false),
                        Operater = c.Short(),
                        Protokol = c.Int(),
                        Knjizeno = c.Boolean(nullable: false),
                        Dokument = c.String(maxLength: 15),
                        Promena = c.Int(),
                        Kurs = c.Decimal(precision: 10, scale: 4),
                        SifraValute = c.String(maxLength: 3),
                        TekstPre = c.String(maxLength: 50),
                        ok = c.Boolean(nullable: false),
                        Smena = c.Short(),
                        TekstPosle = c.String(maxLength: 50),
                        Opis = c.String(maxLength: 50),
                        NacinOtpreme = c.String(maxLength: 50),
                        TipkPDV = c.Byte(),
                        TipuPDV = c.Byte(),
                        Kasa = c.String(maxLength: 3),
                        BrojBona = c.String(maxLength: 6),
                        Doplata = c.Decimal(precision: 10, scale: 4),
                        Putnik = c.String(maxLength: 3),
                        Prenet = c.Byte(),
                        StatusD = c.Byte(),
                        Avans = c.Decimal(precision: 19, scale: 4),
                        Ikof = c.String(maxLength: 32),
                        QrCode = c.String(maxLength: 512),
                        Jikr = c.String(maxLength: 36),
                        OperaterCode = c.String(maxLength: 10),
                        BuCode = c.String(maxLength: 10),
                        TcrCode = c.String(maxLength: 10),
                        DatumFiskal = c.DateTime(),
                        IkofRef = c.String(maxLength: 32),
                        InvoiceFiskType = c.Int(),
                        OtpremnicaRacun = c.Boolean(),
                    })
                .PrimaryKey(t => t.Broj);

            // Line table keyed on Broj plus RedBroj. Broj names the Izlaz0 row the line belongs
            // to, and RedBroj numbers lines within it, so Broj 42 may hold RedBroj 1, 2 and 3 but
            // not RedBroj 2 twice. It is created after Izlaz0, the foreign key itself comes later,
            // and deleting an Izlaz0 row removes its lines.
            CreateTable(
                "dbo.Izlaz",
                c => new
                    {
                        Broj = c.Int(nullable: false),
                        RedBroj = c.Int(nullable: false),
                        Sifra = c.Int(),
                        Kolicina = c.Decimal(precision: 10, scale: 4),
                        Cena = c.Decimal(precision: 10, scale: 4),
                        Iznos = c.Decimal(precision: 19, scale: 4),
                        Rabat = c.Decimal(precision: 10, scale: 4),
                        Opis = c.String(maxLength: 50),
                        Protokol = c.Int(),
                        Knjizeno = c.Boolean(nullable: false),
                        Porez = c.Boolean(nullable: false),
                        Stopa = c.Decimal(precision: 10, scale: 4),
                        Operater = c.Int(),
                        NabCena = c.Decimal(precision: 10, scale: 4),
                        Tarifa = c.String(maxLength: 4),
                        OKup = c.Boolean(),
                    })
                .PrimaryKey(t => new { t.Broj, t.RedBroj });

            // Another header table keyed on a caller-supplied Broj, whose lines are KasaFPSt rows
            // joined through a cascading foreign key. Besides Knjizeno and ok, the columns
            // InvoiceFiskType, OtpremnicaRacun and OrderZatvoren are non-nullable, so inserts must
            // set them. Columns with unicode: false ask the provider for a non-Unicode string
            // type. InvNum and TaxPeriod have no maxLength, so no length limit is set on them.
            CreateTable(
                "dbo.KasaFP",
                c => new
                    {
                        Broj = c.Int(nullable: false),
                        InvoiceFiskType = c.Int(nullable: false),
                        Dokument = c.String(maxLength: 50),
                        Datum = c.DateTime(),
                        Iznos = c.Decimal(precision: 12, scale: 2),
                        IznosPDV = c.Decimal(precision: 12, scale: 2),
                        Placanje = c.Int(),
                        Promena = c.Int(),
                        Partner = c.String(maxLength: 8),
                        Valuta = c.DateTime(),
                        Protokol = c.Int(),
                        Knjizeno = c.Boolean(nullable: false),
                        ok = c.Boolean(nullable: false),
                        Operater = c.Short(),
                        Objekat = c.String(maxLength: 6, unicode: false),
                        Kasa = c.String(maxLength: 3, unicode: false),
                        Zakljucenje = c.Short(),
                        SysDatum = c.DateTime(),
                        Iznos2 = c.Decimal(precision: 10, scale: 2),
                        Gotovina = c.Decimal(precision: 10, scale: 2),
                        Kartica = c.Decimal(precision: 10, scale: 2),
                        Racun = c.Decimal(precision: 10, scale: 2),
                        Kredit = c.Decimal(precision: 10, scale: 2),
                        Opis = c.String(maxLength: 150),
                        Faktura = c.String(maxLength: 50, unicode: false),
                        ExterniBroj = c.Int(),
                        ExterniDokument = c.String(maxLength: 40),
                        ExterniPromena = c.Short(),
                        CardID = c.Short(),
                        PoslatNaFP = c.Boolean(),
                        ZakljucenDan = c.Boolean(),
                        BrojKartice = c.String(maxLength: 20, unicode: false),
                        PosTerminal = c.Short(),
                        Zamena = c.Boolean(),
                        Povrat = c.Boolean(),
                        BrojRata = c.Short(),
                        PopustNaRacun = c.Decimal(precision: 10, scale: 2),
                        PartnerPopust = c.String(maxLength: 8, unicode: false),
                        Stornirano = c.Boolean(),
                        Poslato = c.Boolean(),
                        ValidacijaID = c.Int(),
                        KasaABroj = c.Int(),
                        Putnik = c.String(maxLength: 6),
                        Avans = c.Decimal(precision: 19, scale: 4),
                        OperaterCode = c.String(maxLength: 10),
                        TcrCode = c.String(maxLength: 10),
                        BusinessUnitCode = c.String(maxLength: 10),
                        Ikof = c.String(maxLength: 32),
                        QrCode = c.String(maxLength: 512),
                        Jikr = c.String(maxLength: 36),
                        BrojCash = c.Int(),
                        BrojNoCash = c.Int(),
                        InvNum = c.String(),
                        DatumFiskal = c.DateTime(),
                        TaxPeriod = c.String(),
                        Porudzba = c.Decimal(precision: 18, scale: 2),
                        NaknadnaDostava = c.Short(),
                        IkofRef = c.String(maxLength: 32),
                        OrderIkofRef = c.String(maxLength: 32),
                        BrojKarte = c.String(maxLength: 30),
                        OtpremnicaRacun = c.Boolean(nullable: false),
                        OrderZatvoren = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Broj);

            // Lines for KasaFP, keyed on Broj plus RedBroj in the same pattern as Izlaz, but here
            // Sifra is required. Kolicina is decimal(8,3), so it holds up to 99999.999, and Stopa
            // is decimal(4,1), so it holds up to 999.9. Larger values are rejected by the
            // database.
            CreateTable(
                "dbo.KasaFPSt",
                c => new
                    {
                        Broj = c.Int(nullable: false),
                        RedBroj = c.Int(nullable: false),
                        Sifra = c.Int(nullable: false),
                        Kolicina = c.Decimal(precision: 8, scale: 3),
                        Cena = c.Decimal(precision: 8, scale: 2),
                        Rabat = c.Decimal(precision: 5, scale: 2),
                        TarifaA = c.String(maxLength: 1, unicode: false),
                        Stopa = c.Decimal(precision: 4, scale: 1),
                        Operater = c.Int(),
                        Storno = c.Boolean(),
                        Kasa = c.String(maxLength: 3, unicode: false),
                        Zakljucenje = c.Short(),
                        Opis = c.String(maxLength: 150),
                    })
                .PrimaryKey(t => new { t.Broj, t.RedBroj });

            // RBr is the key and is not an identity column, so callers pick each number. Every
            // other column, Korisnik included, is nullable and has no unique index, so two rows
            // may hold the same Korisnik value.
            CreateTable(
                "dbo.Korisnici",
                c => new
                    {
                        RBr = c.Int(nullable: false),
                        Korisnik = c.String(maxLength: 20),
                        Lozinka = c.String(maxLength: 20),
                        Ime = c.String(maxLength: 50),
                        LastLogIn = c.DateTime(),
                        LastLogOut = c.DateTime(),
                        ID = c.String(maxLength: 10),
                        Adresa = c.String(maxLength: 50),
                        Nivo = c.Short(),
                        Aktivan = c.Boolean(),
                        Putnik = c.String(maxLength: 6),
                        OperaterCode = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.RBr);

            // Keyed on the three-character Objekat string. The four Knjiga flags, Kartice and
            // Komision are non-nullable booleans that each insert must provide, while Hotel is a
            // nullable boolean and may be left empty.
            CreateTable(
                "dbo.Objekat",
                c => new
                    {
                        Objekat = c.String(nullable: false, maxLength: 3),
                        Naziv = c.String(maxLength: 30),
                        Racunopolagac = c.String(maxLength: 30),
                        Konto = c.String(maxLength: 10),
                        TipCene = c.Int(),
                        Ruc = c.String(maxLength: 10),
                        Trosak = c.String(maxLength: 10),
                        Realizac = c.String(maxLength: 50),
                        Preuz9 = c.String(maxLength: 10),
                        NP = c.String(maxLength: 1),
                        Kartice = c.Boolean(nullable: false),
                        KnjigaPK = c.Boolean(nullable: false),
                        KnjigaTK = c.Boolean(nullable: false),
                        KnjigaRashoda = c.Boolean(nullable: false),
                        KnjigaPrihoda = c.Boolean(nullable: false),
                        Tip = c.Int(),
                        Komision = c.Boolean(nullable: false),
                        RucF = c.String(maxLength: 10),
                        RealizacF = c.String(maxLength: 10),
                        PrCentar = c.String(maxLength: 3),
                        CMag = c.String(maxLength: 6),
                        Hotel = c.Boolean(),
                        AnalitikaP = c.String(maxLength: 8),
                        CenovnikID = c.String(maxLength: 10),
                        RealizacijaNs = c.String(maxLength: 10, unicode: false),
                        Realizacija0 = c.String(maxLength: 10, unicode: false),
                        Rabat = c.String(maxLength: 10, unicode: false),
                        RabatNs = c.String(maxLength: 10, unicode: false),
                        Rabat0 = c.String(maxLength: 10, unicode: false),
                        RabatEx = c.String(maxLength: 10, unicode: false),
                        RabatExNs = c.String(maxLength: 10, unicode: false),
                        RabatEx0 = c.String(maxLength: 10, unicode: false),
                    })
                .PrimaryKey(t => t.Objekat);

            // Partner, a required six-character string, is the key. PartnerID is a separate
            // identity column that the database fills but that does not identify the row. Popust
            // is declared with Single, an approximate floating type, so unlike the decimal columns
            // it may not hold a value such as 0.1 exactly.
            CreateTable(
                "dbo.Partneri",
                c => new
                    {
                        Partner = c.String(nullable: false, maxLength: 6),
                        NazivFirme = c.String(maxLength: 80),
                        Mesto = c.String(maxLength: 20),
                        BrojPoste = c.String(maxLength: 5),
                        Ulica = c.String(maxLength: 30),
                        Broj = c.String(maxLength: 5),
                        ZiroRacun = c.String(maxLength: 20),
                        Pozivni = c.String(maxLength: 3),
                        Telefon = c.String(maxLength: 30),
                        Fax = c.String(maxLength: 35),
                        Mobilni = c.String(maxLength: 35),
                        eMail = c.String(maxLength: 100),
                        KontaktOsoba = c.String(maxLength: 40),
                        MaticniBroj = c.String(maxLength: 13),
                        RegBr0 = c.String(maxLength: 10),
                        Rok = c.Short(),
                        Popust = c.Single(),
                        Izjava = c.String(maxLength: 40),
                        DatumIzjave = c.DateTime(),
                        Ugovor = c.String(maxLength: 10),
                        PartnerID = c.Int(nullable: false, identity: true),
                        SifDel = c.String(maxLength: 10),
                        PIB = c.String(maxLength: 13),
                        Komerc = c.String(maxLength: 20),
                        Depozit = c.String(maxLength: 50),
                        RegBroj = c.String(maxLength: 15),
                        Tip = c.Int(),
                        Kategorija = c.String(maxLength: 6),
                        Partner2 = c.String(maxLength: 6),
                        Kupac = c.Boolean(),
                        Dobavljac = c.Boolean(),
                        Proizvodjac = c.Boolean(),
                        Poslovnica = c.Boolean(),
                        Bonitet = c.Int(),
                        Limit = c.Decimal(precision: 19, scale: 4),
                        PravoPovrata = c.Byte(),
                        Karton = c.Byte(),
                        Garancija = c.Byte(),
                        Putnik = c.String(maxLength: 3),
                        Udaljen = c.Int(),
                        Putnik1 = c.String(maxLength: 3),
                        PrometPG = c.Decimal(precision: 19, scale: 4),
                        PlaniraniPromet = c.Decimal(precision: 19, scale: 4),
                        SysDatum = c.DateTime(),
                        Ruta = c.String(maxLength: 4, unicode: false),
                        KontoK = c.String(maxLength: 10, unicode: false),
                        KontoD = c.String(maxLength: 10, unicode: false),
                    })
                .PrimaryKey(t => t.Partner);

            // Small lookup table keyed on Tip, an int that the caller supplies. No foreign key
            // links Partneri.Tip to it here, so the database does not check that a partner's Tip
            // exists in this table.
            CreateTable(
                "dbo.PartneriTipovi",
                c => new
                    {
                        Tip = c.Int(nullable: false),
                        TipPartnera = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.Tip);

            // Composite key of PosTerminal plus CardID, so the same CardID may be used under
            // different terminals. PosTerminal later becomes a cascading foreign key to
            // PL_PosTerminali. Each row's PosTerminal must therefore already exist there, and
            // deleting a terminal deletes its rows here. Provizija is decimal(5,2), at most
            // 999.99.
            CreateTable(
                "dbo.PLKartice",
                c => new
                    {
                        PosTerminal = c.Short(nullable: false),
                        CardID = c.Short(nullable: false),
                        Naziv = c.String(maxLength: 30),
                        Partner = c.String(maxLength: 8),
                        Provizija = c.Decimal(precision: 5, scale: 2),
                    })
                .PrimaryKey(t => new { t.PosTerminal, t.CardID });

            // Parent of PLKartice, keyed on a caller-chosen short PosTerminal. Because the column
            // is a short, terminal numbers must stay within its range, which tops out at 32767.
            CreateTable(
                "dbo.PL_PosTerminali",
                c => new
                    {
                        PosTerminal = c.Short(nullable: false),
                        Banka = c.String(maxLength: 30),
                        Partner = c.String(maxLength: 8),
                        Aktivan = c.Boolean(),
                    })
                .PrimaryKey(t => t.PosTerminal);

            // One row per pair of Objekat and Sifra, so Objekat "001" with Sifra 5 can occur only
            // once. All amount columns are nullable decimal(19,4). No foreign keys are declared
            // from this table to Objekat or ArtikliFP, so the database accepts pairs that have no
            // matching rows there.
            CreateTable(
                "dbo.Stanje",
                c => new
                    {
                        Objekat = c.String(nullable: false, maxLength: 3),
                        Sifra = c.Int(nullable: false),
                        Zalihe = c.Decimal(precision: 19, scale: 4),
                        Rezervacija = c.Decimal(precision: 19, scale: 4),
                        Cena = c.Decimal(precision: 19, scale: 4),
                        MPCena = c.Decimal(precision: 19, scale: 4),
                        NabCena = c.Decimal(precision: 19, scale: 4),
                        Komision = c.Boolean(),
                        CenaBod = c.Decimal(precision: 19, scale: 4),
                        Dobavljac = c.String(maxLength: 6),
                        FakturnaCena = c.Decimal(precision: 19, scale: 4),
                        Vrednost = c.Decimal(precision: 19, scale: 4),
                        NabavnaVrednost = c.Decimal(precision: 19, scale: 4),
                        MinZalihe = c.Decimal(precision: 19, scale: 4),
                        MaxZalihe = c.Decimal(precision: 19, scale: 4),
                    })
                .PrimaryKey(t => new { t.Objekat, t.Sifra });

            // Keyed on the four-character Tarifa. ZbirnaStopa and Republicki are ints here but
            // doubles in Tarife, created next, so code that copies between the two tables has to
            // convert, and a value with a fraction has no exact place in this one.
            CreateTable(
                "dbo.TarifeKont",
                c => new
                    {
                        Tarifa = c.String(nullable: false, maxLength: 4),
                        NazivTarife = c.String(maxLength: 50),
                        TarifaA = c.String(maxLength: 1),
                        ZbirnaStopa = c.Int(),
                        Republicki = c.Int(),
                        KontoR = c.String(maxLength: 10),
                        KontoR_MP = c.String(maxLength: 10),
                        KontoR_VP = c.String(maxLength: 10),
                        KontoR_Prenet = c.String(maxLength: 10),
                        KontoR_KOM = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.Tarifa);

            // Uses the same key shape as TarifeKont, but Fazni is a required boolean, and
            // ZbirnaStopa and Republicki are doubles, an approximate floating type.
            CreateTable(
                "dbo.Tarife",
                c => new
                    {
                        Tarifa = c.String(nullable: false, maxLength: 4),
                        TarifaA = c.String(maxLength: 1),
                        NazivTarife = c.String(maxLength: 30),
                        KontoR = c.String(maxLength: 10),
                        KontoR_MP = c.String(maxLength: 10),
                        KontoR_VP = c.String(maxLength: 10),
                        KontoR_KOM = c.String(maxLength: 10),
                        KontoR_Prenet = c.String(maxLength: 10),
                        Fazni = c.Boolean(nullable: false),
                        ZbirnaStopa = c.Double(),
                        Republicki = c.Double(),
                        ZiroRacunR = c.String(maxLength: 20),
                    })
                .PrimaryKey(t => t.Tarifa);

            // Id is an identity key, so several rows may share one Tarifa, each with its own Stopa
            // and optional DatumOd and DatumDo. Tarifa is a required non-Unicode string here,
            // while Tarife.Tarifa uses the default string type, and no foreign key joins them.
            // Stopa is a required decimal(10,4), so a value such as 20.0000 fits.
            CreateTable(
                "dbo.TarifeStope",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Tarifa = c.String(nullable: false, maxLength: 4, unicode: false),
                        Opis = c.String(maxLength: 30),
                        Stopa = c.Decimal(nullable: false, precision: 10, scale: 4),
                        DatumOd = c.DateTime(),
                        DatumDo = c.DateTime(),
                        DrzavaId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);

            // Id is the identity key. The unique index created later on Objekat, Kasa, Zakljucenje
            // and Datum adds a second rule: those four values together may appear only once, and
            // all four columns are required. The Tax, Osn, Stopa and Porez columns repeat one
            // shape for each letter from A to H. The Tax values use decimal(19,4), and the other
            // three groups use decimal(18,2).
            CreateTable(
                "dbo.Zakljucenja",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Objekat = c.String(nullable: false, maxLength: 6),
                        Kasa = c.String(nullable: false, maxLength: 3),
                        Datum = c.DateTime(nullable: false),
                        Zakljucenje = c.Int(nullable: false),
                        Total = c.Decimal(precision: 19, scale: 4),
                        TaxA = c.Decimal(precision: 19, scale: 4),
                        TaxB = c.Decimal(precision: 19, scale: 4),
                        TaxC = c.Decimal(precision: 19, scale: 4),
                        TaxD = c.Decimal(precision: 19, scale: 4),
                        TaxE = c.Decimal(precision: 19, scale: 4),
                        TaxF = c.Decimal(precision: 19, scale: 4),
                        TaxG = c.Decimal(precision: 19, scale: 4),
                        TaxH = c.Decimal(precision: 19, scale: 4),
                        OsnA = c.Decimal(precision: 18, scale: 2),
                        OsnB = c.Decimal(precision: 18, scale: 2),
                        OsnC = c.Decimal(precision: 18, scale: 2),
                        OsnD = c.Decimal(precision: 18, scale: 2),
                        OsnE = c.Decimal(precision: 18, scale: 2),
                        OsnF = c.Decimal(precision: 18, scale: 2),
                        OsnG = c.Decimal(precision: 18, scale: 2),
                        OsnH = c.Decimal(precision: 18, scale: 2),
                        StopaA = c.Decimal(precision: 18, scale: 2),
                        StopaB = c.Decimal(precision: 18, scale: 2),
                        StopaC = c.Decimal(precision: 18, scale: 2),
                        StopaD = c.Decimal(precision: 18, scale: 2),
                        StopaE = c.Decimal(precision: 18, scale: 2),
                        StopaF = c.Decimal(precision: 18, scale: 2),
                        StopaG = c.Decimal(precision: 18, scale: 2),
                        StopaH = c.Decimal(precision: 18, scale: 2),
                        PorezA = c.Decimal(precision: 18, scale: 2),
                        PorezB = c.Decimal(precision: 18, scale: 2),
                        PorezC = c.Decimal(precision: 18, scale: 2),
                        PorezD = c.Decimal(precision: 18, scale: 2),
                        PorezE = c.Decimal(precision: 18, scale: 2),
                        PorezF = c.Decimal(precision: 18, scale: 2),
                        PorezG = c.Decimal(precision: 18, scale: 2),
                        PorezH = c.Decimal(precision: 18, scale: 2),
                        PosSerijskiBroj = c.String(maxLength: 12),
                        PosFM = c.String(maxLength: 12),
                        SisDatum = c.DateTime(),
                        BrRacuna = c.Int(),
                        BrPopusta = c.Int(),
                        Popusti = c.Decimal(precision: 19, scale: 4),
                        BrStorna = c.Int(),
                        Storna = c.Decimal(precision: 19, scale: 4),
                        BrArtikala = c.Int(),
                        BrProdaja = c.Int(),
                        Gotovina = c.Decimal(precision: 19, scale: 4),
                        Cek = c.Decimal(precision: 19, scale: 4),
                        Kartice = c.Decimal(precision: 19, scale: 4),
                        Kredit = c.Decimal(precision: 19, scale: 4),
                        StornaTax = c.Decimal(precision: 19, scale: 4),
                        Depozit = c.Decimal(precision: 19, scale: 4),
                        Withdraw = c.Decimal(precision: 19, scale: 4),
                        OrderCount = c.Int(),
                        OrderTotal = c.Decimal(precision: 19, scale: 4),
                        OrderTax = c.Decimal(precision: 19, scale: 4),
                        OffLineCount = c.Int(),
                        OffLineTotal = c.Decimal(precision: 19, scale: 4),
                        OffLineTax = c.Decimal(precision: 19, scale: 4),
                        AvansCount = c.Int(),
                        AvansTotal = c.Decimal(precision: 18, scale: 2),
                        AvansTax = c.Decimal(precision: 18, scale: 2),
                        OperaterCode = c.String(maxLength: 10),
                        OperaterName = c.String(maxLength: 50),
                        TcrCode = c.String(maxLength: 10),
                        BusinessUnitCode = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.Id);

            // Indexes follow the tables so that their columns exist. The three single-column
            // indexes cover the columns that the foreign keys below use, which speeds the lookups
            // a cascade delete makes on the child table.
            CreateIndex("dbo.Izlaz", "Broj");
            CreateIndex("dbo.KasaFPSt", "Broj");
            CreateIndex("dbo.PLKartice", "PosTerminal");
            // Unique index: inserting a row with the same Objekat, Kasa, Zakljucenje and Datum as
            // an existing row fails. For example, a second row for Objekat "001", Kasa "01",
            // Zakljucenje 7 at the same Datum is rejected, but changing any one of the four values
            // makes it allowed.
            CreateIndex("dbo.Zakljucenja", new[] { "Objekat", "Kasa", "Zakljucenje", "Datum" }, unique: true);
            // Foreign keys come last, once both tables exist. With cascadeDelete, deleting the
            // Izlaz0 row with Broj 42 also deletes every Izlaz row whose Broj is 42. An Izlaz row
            // whose Broj has no matching Izlaz0 row is rejected.
            AddForeignKey("dbo.Izlaz", "Broj", "dbo.Izlaz0", "Broj", cascadeDelete: true);
            // Applies the same rule to KasaFP and KasaFPSt: each KasaFPSt row must point at an
            // existing KasaFP Broj, and deleting a KasaFP row deletes its lines.
            AddForeignKey("dbo.KasaFPSt", "Broj", "dbo.KasaFP", "Broj", cascadeDelete: true);
            // Ties PLKartice.PosTerminal to PL_PosTerminali, so deleting a terminal removes all of
            // its card rows.
            AddForeignKey("dbo.PLKartice", "PosTerminal", "dbo.PL_PosTerminali", "PosTerminal", cascadeDelete: true);
        }

        /// <summary>
        /// Undoes Up in reverse: foreign keys first, then indexes, then tables. Running it removes
        /// every table this migration created, together with all the rows in them.
        /// </summary>
        public override void Down()
        {
            // Foreign keys are dropped before their tables, because a parent table such as Izlaz0
            // cannot be dropped while a foreign key from Izlaz still refers to it.
            DropForeignKey("dbo.PLKartice", "PosTerminal", "dbo.PL_PosTerminali");
            DropForeignKey("dbo.KasaFPSt", "Broj", "dbo.KasaFP");
            DropForeignKey("dbo.Izlaz", "Broj", "dbo.Izlaz0");
            // Each column array must match the one given to CreateIndex in Up. The default index
            // name is built from these columns, and a mismatch would name an index that does not
            // exist.
            DropIndex("dbo.Zakljucenja", new[] { "Objekat", "Kasa", "Zakljucenje", "Datum" });
            DropIndex("dbo.PLKartice", new[] { "PosTerminal" });
            DropIndex("dbo.KasaFPSt", new[] { "Broj" });
            DropIndex("dbo.Izlaz", new[] { "Broj" });
            // Tables are dropped in the reverse of their creation order. This puts Izlaz before
            // Izlaz0 and KasaFPSt before KasaFP, but PL_PosTerminali before its child PLKartice.
            // That last order works only because the foreign keys were already removed above.
            DropTable("dbo.Zakljucenja");
            DropTable("dbo.TarifeStope");
            DropTable("dbo.Tarife");
            DropTable("dbo.TarifeKont");
            DropTable("dbo.Stanje");
            DropTable("dbo.PL_PosTerminali");
            DropTable("dbo.PLKartice");
            DropTable("dbo.PartneriTipovi");
            DropTable("dbo.Partneri");
            DropTable("dbo.Objekat");
            DropTable("dbo.Korisnici");
            DropTable("dbo.KasaFPSt");
            DropTable("dbo.KasaFP");
            DropTable("dbo.Izlaz");
            DropTable("dbo.Izlaz0");
            DropTable("dbo.Firma");
            DropTable("dbo.Depozit");
            DropTable("dbo.ArtikliFP");
            DropTable("dbo.Art3x");
        }
    }
}
