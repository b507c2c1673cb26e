-- KasaDb: the register's database (SQL Server, T-SQL). One CREATE TABLE block per table.
-- The tables 001/002 map (KasaDbContext), with the columns ProveriStrukturu adds, and the tables the
-- program's own SQL reads (Artikli, Kategorije, Placanje, PrenosLog, Racun0/Racun). Rezervacije and
-- RacunIkofRefs as ProveriStrukturu creates them.

CREATE TABLE dbo.Art3x (
    ID nvarchar(10) NOT NULL,
    Bar_code nvarchar(14) NOT NULL,
    plu_naziv nvarchar(25) NULL,
    ID_drugi nvarchar(10) NULL,
    CONSTRAINT PK_Art3x PRIMARY KEY (ID, Bar_code)
)
GO

CREATE TABLE dbo.ArtikliFP (
    Sifra int NOT NULL,
    Artikal nvarchar(13) NULL,
    NazivArtikla nvarchar(50) NULL,
    JM nvarchar(3) NULL,
    Tarifa nvarchar(4) NULL,
    Cena decimal(8, 2) NULL,
    Barkod nvarchar(13) NULL,
    PLU int NULL,
    Zalihe decimal(8, 2) NULL,
    Marker bit NOT NULL DEFAULT (0),
    SlobodnaCena bit NOT NULL DEFAULT (0),
    Decimale bit NOT NULL DEFAULT (0),
    Kategorija int NULL,
    Rabat decimal(5, 2) NULL,
    Unos_L nvarchar(1) NULL,
    PluVaga int NULL,
    Tip smallint NULL,
    CONSTRAINT PK_ArtikliFP PRIMARY KEY (Sifra)
)
GO

CREATE TABLE dbo.Artikli (
    Sifra int NOT NULL,
    Artikal nvarchar(13) NULL,
    Barkod nvarchar(13) NULL,
    NazivArtikla nvarchar(100) NULL,
    JM nvarchar(3) NULL,
    Tarifa nvarchar(4) NULL,
    Cena decimal(19, 4) NULL,
    Decimale bit NULL,
    SlobodnaCena bit NULL,
    Dobavljac nvarchar(6) NULL,
    SifraKodDobavljaca nvarchar(30) NULL,
    Tip int NULL,
    Grupa int NULL,
    Kategorija int NULL,
    Zemlja nvarchar(30) NULL,
    ZemljaUvoza nvarchar(30) NULL,
    Grama smallint NULL,
    Velicina nvarchar(20) NULL,
    Boja nvarchar(20) NULL,
    BrendID int NULL,
    SezonaID int NULL,
    KolekcijaID int NULL,
    MPCena decimal(19, 4) NULL,
    Rabat decimal(10, 4) NULL,
    NabCena decimal(19, 4) NULL,
    FakCena decimal(19, 4) NULL,
    ProizvodjacIme nvarchar(50) NULL,
    Proizvodjac nvarchar(6) NULL,
    PluFP int NOT NULL DEFAULT (0),
    CONSTRAINT PK_Artikli PRIMARY KEY (Sifra)
)
GO

CREATE TABLE dbo.Depozit (
    ID int NOT NULL IDENTITY(1,1),
    Datum datetime NULL,
    Ulaz decimal(19, 4) NULL,
    Izlaz decimal(19, 4) NULL,
    Opis nvarchar(20) NULL,
    FCDC nvarchar(36) NULL,
    Operater nvarchar(3) NULL,
    Kasa nvarchar(3) NULL,
    TcrCode nvarchar(10) NULL,
    CONSTRAINT PK_Depozit PRIMARY KEY (ID)
)
GO

CREATE TABLE dbo.Firma (
    Sifra nvarchar(2) NOT NULL,
    Id int NOT NULL IDENTITY(1,1),
    Firma nvarchar(150) NULL,
    Ime nvarchar(255) NULL,
    Mesto nvarchar(20) NULL,
    Adresa nvarchar(50) NULL,
    ZiroRacun nvarchar(50) NULL,
    Telefon nvarchar(50) NULL,
    Slika nvarchar(100) NULL,
    Baza nvarchar(250) NULL,
    MaticniBroj nvarchar(15) NULL,
    RegBroj nvarchar(15) NULL,
    SifraDelatnosti nvarchar(6) NULL,
    Fax nvarchar(20) NULL,
    PIB nvarchar(13) NULL,
    SifraPoslovnice nvarchar(3) NULL,
    ZiroRacun1 nvarchar(22) NULL,
    ZiroRacun2 nvarchar(22) NULL,
    ZiroRacun3 nvarchar(22) NULL,
    Banka nvarchar(30) NULL,
    Banka1 nvarchar(30) NULL,
    Banka2 nvarchar(30) NULL,
    Banka3 nvarchar(30) NULL,
    Opstina nvarchar(30) NULL,
    Direktor nvarchar(50) NULL,
    PIBRadnika nvarchar(13) NULL,
    email nvarchar(50) NULL,
    CONSTRAINT PK_Firma PRIMARY KEY (Sifra)
)
GO

CREATE TABLE dbo.Izlaz0 (
    Broj int NOT NULL,
    Iznos decimal(19, 4) NULL,
    Partner nvarchar(6) NULL,
    Datum datetime NULL,
    Valuta datetime NULL,
    Placanje int NULL,
    SysDatum datetime NULL,
    Objekat nvarchar(3) NULL,
    Placeno bit NOT NULL,
    Operater smallint NULL,
    Protokol int NULL,
    Knjizeno bit NOT NULL,
    Dokument nvarchar(15) NULL,
    Promena int NULL,
    Kurs decimal(10, 4) NULL,
    SifraValute nvarchar(3) NULL,
    TekstPre nvarchar(50) NULL,
    ok bit NOT NULL,
    Smena smallint NULL,
    TekstPosle nvarchar(50) NULL,
    Opis nvarchar(50) NULL,
    NacinOtpreme nvarchar(50) NULL,
    TipkPDV tinyint NULL,
    TipuPDV tinyint NULL,
    Kasa nvarchar(3) NULL,
    BrojBona nvarchar(6) NULL,
    Doplata decimal(10, 4) NULL,
    Putnik nvarchar(3) NULL,
    Prenet tinyint NULL,
    StatusD tinyint NULL,
    Avans decimal(19, 4) NULL,
    Ikof nvarchar(32) NULL,
    QrCode nvarchar(512) NULL,
    Jikr nvarchar(36) NULL,
    OperaterCode nvarchar(10) NULL,
    BuCode nvarchar(10) NULL,
    TcrCode nvarchar(10) NULL,
    DatumFiskal datetime NULL,
    IkofRef varchar(32) NULL,
    InvoiceFiskType int NULL DEFAULT (0),
    OtpremnicaRacun bit NULL DEFAULT (0),
    CONSTRAINT PK_Izlaz0 PRIMARY KEY (Broj)
)
GO

CREATE TABLE dbo.Izlaz (
    Broj int NOT NULL,
    RedBroj int NOT NULL,
    Sifra int NULL,
    Kolicina decimal(10, 4) NULL,
    Cena decimal(10, 4) NULL,
    Iznos decimal(19, 4) NULL,
    Rabat decimal(10, 4) NULL,
    Opis nvarchar(50) NULL,
    Protokol int NULL,
    Knjizeno bit NOT NULL,
    Porez bit NULL,
    Stopa decimal(10, 4) NULL,
    Operater int NULL,
    NabCena decimal(10, 4) NULL,
    Tarifa nvarchar(4) NULL,
    OKup bit NULL,
    CONSTRAINT PK_Izlaz PRIMARY KEY (Broj, RedBroj),
    CONSTRAINT FK_Izlaz_Izlaz0 FOREIGN KEY (Broj) REFERENCES dbo.Izlaz0 (Broj) ON DELETE CASCADE
)
GO

CREATE TABLE dbo.KasaFP (
    Broj int NOT NULL,
    InvoiceFiskType int NOT NULL DEFAULT (0),
    Dokument nvarchar(50) NULL,
    Datum datetime NULL,
    Iznos decimal(12, 2) NULL,
    IznosPDV decimal(12, 2) NULL,
    Placanje int NULL,
    Promena int NULL,
    Partner nvarchar(8) NULL,
    Valuta datetime NULL,
    Protokol int NULL,
    Knjizeno bit NOT NULL,
    ok bit NOT NULL,
    Operater smallint NULL,
    Objekat varchar(6) NULL,
    Kasa varchar(3) NULL,
    Zakljucenje smallint NULL,
    SysDatum datetime NULL,
    Iznos2 decimal(10, 2) NULL,
    Gotovina decimal(10, 2) NULL,
    Kartica decimal(10, 2) NULL,
    Racun decimal(10, 2) NULL,
    Kredit decimal(10, 2) NULL,
    Opis nvarchar(150) NULL,
    Faktura varchar(50) NULL,
    ExterniBroj int NULL,
    ExterniDokument nvarchar(40) NULL,
    ExterniPromena smallint NULL,
    CardID smallint NULL,
    PoslatNaFP bit NULL,
    ZakljucenDan bit NULL,
    BrojKartice varchar(20) NULL,
    PosTerminal smallint NULL,
    Zamena bit NULL,
    Povrat bit NULL,
    BrojRata smallint NULL,
    PopustNaRacun decimal(10, 2) NULL,
    PartnerPopust varchar(8) NULL,
    Stornirano bit NULL,
    Poslato bit NULL,
    ValidacijaID int NULL,
    KasaABroj int NULL,
    Putnik nvarchar(6) NULL,
    Avans decimal(19, 4) NULL,
    OperaterCode varchar(10) NULL,
    TcrCode nvarchar(10) NULL,
    BusinessUnitCode nvarchar(10) NULL,
    Ikof varchar(32) NULL,
    QrCode varchar(512) NULL,
    Jikr varchar(36) NULL,
    BrojCash int NULL,
    BrojNoCash int NULL,
    InvNum nvarchar(50) NULL,
    DatumFiskal datetime NULL,
    TaxPeriod varchar(7) NULL,
    Porudzba numeric(10, 2) NULL,
    NaknadnaDostava smallint NULL,
    IkofRef varchar(32) NULL,
    OrderIkofRef varchar(32) NULL,
    BrojKarte nvarchar(30) NULL,
    OtpremnicaRacun bit NOT NULL DEFAULT (0),
    OrderZatvoren bit NOT NULL DEFAULT (0),
    CONSTRAINT PK_KasaFP PRIMARY KEY (Broj)
)
GO

CREATE TABLE dbo.KasaFPSt (
    Broj int NOT NULL,
    RedBroj int NOT NULL,
    Sifra int NOT NULL,
    Kolicina decimal(8, 3) NULL,
    Cena decimal(8, 2) NULL,
    Rabat decimal(5, 2) NULL,
    TarifaA varchar(1) NULL,
    Stopa decimal(4, 1) NULL,
    Operater int NULL,
    Storno bit NULL,
    Kasa varchar(3) NULL,
    Zakljucenje smallint NULL,
    Opis nvarchar(150) NULL,
    CONSTRAINT PK_KasaFPSt PRIMARY KEY (Broj, RedBroj),
    CONSTRAINT FK_KasaFPSt_KasaFP FOREIGN KEY (Broj) REFERENCES dbo.KasaFP (Broj) ON DELETE CASCADE
)
GO

CREATE TABLE dbo.Korisnici (
    RBr int NOT NULL,
    Korisnik nvarchar(20) NULL,
    Lozinka nvarchar(20) NULL,
    Ime nvarchar(50) NULL,
    LastLogIn datetime NULL,
    LastLogOut datetime NULL,
    ID nvarchar(10) NULL,
    Adresa nvarchar(50) NULL,
    Nivo smallint NULL,
    Aktivan bit NULL,
    Putnik nvarchar(6) NULL,
    OperaterCode nvarchar(10) NULL,
    CONSTRAINT PK_Korisnici PRIMARY KEY (RBr)
)
GO

CREATE TABLE dbo.Objekat (
    Objekat nvarchar(3) NOT NULL,
    Naziv nvarchar(30) NULL,
    Racunopolagac nvarchar(30) NULL,
    Konto nvarchar(10) NULL,
    TipCene int NULL,
    Ruc nvarchar(10) NULL,
    Trosak nvarchar(10) NULL,
    Realizac nvarchar(50) NULL,
    Preuz9 nvarchar(10) NULL,
    NP nvarchar(1) NULL,
    Kartice bit NOT NULL,
    KnjigaPK bit NOT NULL,
    KnjigaTK bit NOT NULL,
    KnjigaRashoda bit NOT NULL,
    KnjigaPrihoda bit NOT NULL,
    Tip int NULL,
    Komision bit NOT NULL,
    RucF nvarchar(10) NULL,
    RealizacF nvarchar(10) NULL,
    PrCentar nvarchar(3) NULL,
    CMag nvarchar(6) NULL,
    Hotel bit NULL,
    AnalitikaP nvarchar(8) NULL,
    CenovnikID nvarchar(10) NULL,
    RealizacijaNs varchar(10) NULL,
    Realizacija0 varchar(10) NULL,
    Rabat varchar(10) NULL,
    RabatNs varchar(10) NULL,
    Rabat0 varchar(10) NULL,
    RabatEx varchar(10) NULL,
    RabatExNs varchar(10) NULL,
    RabatEx0 varchar(10) NULL,
    BuCode nvarchar(10) NULL,
    TcrCode nvarchar(10) NULL,
    CONSTRAINT PK_Objekat PRIMARY KEY (Objekat)
)
GO

CREATE TABLE dbo.Partneri (
    Partner nvarchar(6) NOT NULL,
    NazivFirme nvarchar(80) NULL,
    Mesto nvarchar(20) NULL,
    BrojPoste nvarchar(5) NULL,
    Ulica nvarchar(30) NULL,
    Broj nvarchar(5) NULL,
    ZiroRacun nvarchar(20) NULL,
    Pozivni nvarchar(3) NULL,
    Telefon nvarchar(30) NULL,
    Fax nvarchar(35) NULL,
    Mobilni nvarchar(35) NULL,
    eMail nvarchar(100) NULL,
    KontaktOsoba nvarchar(40) NULL,
    MaticniBroj nvarchar(13) NULL,
    RegBr0 nvarchar(10) NULL,
    Rok smallint NULL,
    Popust real NULL,
    Izjava nvarchar(40) NULL,
    DatumIzjave datetime NULL,
    Ugovor nvarchar(10) NULL,
    PartnerID int NOT NULL IDENTITY(1,1),
    SifDel nvarchar(10) NULL,
    PIB nvarchar(13) NULL,
    Komerc nvarchar(20) NULL,
    Depozit nvarchar(50) NULL,
    RegBroj nvarchar(15) NULL,
    Tip int NULL,
    Kategorija nvarchar(6) NULL,
    Partner2 nvarchar(6) NULL,
    Kupac bit NULL,
    Dobavljac bit NULL,
    Proizvodjac bit NULL,
    Poslovnica bit NULL,
    Bonitet int NULL,
    Limit decimal(19, 4) NULL,
    PravoPovrata tinyint NULL,
    Karton tinyint NULL,
    Garancija tinyint NULL,
    Putnik nvarchar(3) NULL,
    Udaljen int NULL,
    Putnik1 nvarchar(3) NULL,
    PrometPG decimal(19, 4) NULL,
    PlaniraniPromet decimal(19, 4) NULL,
    SysDatum datetime NULL,
    Ruta varchar(4) NULL,
    KontoK varchar(10) NULL,
    KontoD varchar(10) NULL,
    Tic nvarchar(20) NULL,
    CONSTRAINT PK_Partneri PRIMARY KEY (Partner)
)
GO

CREATE TABLE dbo.PartneriTipovi (
    Tip int NOT NULL,
    TipPartnera nvarchar(50) NULL,
    CONSTRAINT PK_PartneriTipovi PRIMARY KEY (Tip)
)
GO

CREATE TABLE dbo.PL_PosTerminali (
    PosTerminal smallint NOT NULL,
    Banka nvarchar(30) NULL,
    Partner nvarchar(8) NULL,
    Aktivan bit NULL,
    CONSTRAINT PK_PL_PosTerminali PRIMARY KEY (PosTerminal)
)
GO

CREATE TABLE dbo.PLKartice (
    PosTerminal smallint NOT NULL,
    CardID smallint NOT NULL,
    Naziv nvarchar(30) NULL,
    Partner nvarchar(8) NULL,
    Provizija decimal(5, 2) NULL,
    CONSTRAINT PK_PLKartice PRIMARY KEY (PosTerminal, CardID),
    CONSTRAINT FK_PLKartice_PL_PosTerminali FOREIGN KEY (PosTerminal) REFERENCES dbo.PL_PosTerminali (PosTerminal) ON DELETE CASCADE
)
GO

CREATE TABLE dbo.RacunIkofRefs (
    Id int NOT NULL IDENTITY(1,1),
    Broj int NOT NULL,
    BrojRacun0 int NULL,
    BrojRacunU0 int NULL,
    BrojIzlaz0 int NULL,
    BrojKasaFp int NOT NULL,
    Ikof varchar(32) NOT NULL,
    Jikr varchar(36) NULL,
    Datum datetime NOT NULL,
    Iznos decimal(10, 2) NOT NULL,
    CONSTRAINT PK_RacunIkofRefs PRIMARY KEY (Id),
    CONSTRAINT FK_RacunIkofRefs_KasaFP FOREIGN KEY (Broj) REFERENCES dbo.KasaFP (Broj) ON DELETE CASCADE
)
GO
CREATE INDEX ix_RacunIkofRefs_ikof ON dbo.RacunIkofRefs (Ikof)
GO
CREATE INDEX ix_RacunIkofRefs_Broj ON dbo.RacunIkofRefs (Broj)
GO

CREATE TABLE dbo.Rezervacije (
    Id int NOT NULL IDENTITY(1,1),
    Broj int NOT NULL,
    RezervacijaId uniqueidentifier NOT NULL,
    RezervacijaBroj nvarchar(20) NOT NULL,
    IdRezervacije nvarchar(20) NOT NULL,
    Datum datetime NOT NULL,
    PocetakVoznje datetime NOT NULL,
    Iznos decimal(12, 2) NOT NULL,
    KlijentNaziv nvarchar(100) NULL,
    KlijentPib nvarchar(13) NULL,
    Relacija nvarchar(150) NULL,
    Vozilo nvarchar(100) NULL,
    Vozac nvarchar(50) NULL,
    CONSTRAINT PK_Rezervacije PRIMARY KEY (Id),
    CONSTRAINT FK_Rezervacije_KasaFP FOREIGN KEY (Broj) REFERENCES dbo.KasaFP (Broj) ON DELETE CASCADE
)
GO
CREATE UNIQUE INDEX IX_RezervacijaId ON dbo.Rezervacije (RezervacijaId)
GO

CREATE TABLE dbo.Stanje (
    Objekat nvarchar(3) NOT NULL,
    Sifra int NOT NULL,
    Zalihe decimal(19, 4) NULL,
    Rezervacija decimal(19, 4) NULL,
    Cena decimal(19, 4) NULL,
    MPCena decimal(19, 4) NULL,
    NabCena decimal(19, 4) NULL,
    Komision bit NULL,
    CenaBod decimal(19, 4) NULL,
    Dobavljac nvarchar(6) NULL,
    FakturnaCena decimal(19, 4) NULL,
    Vrednost decimal(19, 4) NULL,
    NabavnaVrednost decimal(19, 4) NULL,
    MinZalihe decimal(19, 4) NULL,
    MaxZalihe decimal(19, 4) NULL,
    CONSTRAINT PK_Stanje PRIMARY KEY (Objekat, Sifra)
)
GO

CREATE TABLE dbo.Tarife (
    Tarifa nvarchar(4) NOT NULL,
    TarifaA nvarchar(1) NULL,
    NazivTarife nvarchar(30) NULL,
    KontoR nvarchar(10) NULL,
    KontoR_MP nvarchar(10) NULL,
    KontoR_VP nvarchar(10) NULL,
    KontoR_KOM nvarchar(10) NULL,
    KontoR_Prenet nvarchar(10) NULL,
    Fazni bit NOT NULL DEFAULT (0),
    ZbirnaStopa float NULL,
    Republicki float NULL,
    ZiroRacunR nvarchar(20) NULL,
    CONSTRAINT PK_Tarife PRIMARY KEY (Tarifa)
)
GO

CREATE TABLE dbo.TarifeKont (
    Tarifa nvarchar(4) NOT NULL,
    NazivTarife nvarchar(50) NULL,
    TarifaA nvarchar(1) NULL,
    ZbirnaStopa int NULL,
    Republicki int NULL,
    KontoR nvarchar(10) NULL,
    KontoR_MP nvarchar(10) NULL,
    KontoR_VP nvarchar(10) NULL,
    KontoR_Prenet nvarchar(10) NULL,
    KontoR_KOM nvarchar(10) NULL,
    CONSTRAINT PK_TarifeKont PRIMARY KEY (Tarifa)
)
GO

CREATE TABLE dbo.TarifeStope (
    Id int NOT NULL IDENTITY(1,1),
    Tarifa varchar(4) NOT NULL,
    Opis nvarchar(30) NULL,
    Stopa decimal(10, 4) NOT NULL,
    DatumOd datetime NULL,
    DatumDo datetime NULL,
    DrzavaId int NULL,
    CONSTRAINT PK_TarifeStope PRIMARY KEY (Id)
)
GO

CREATE TABLE dbo.Zakljucenja (
    Id int NOT NULL IDENTITY(1,1),
    Objekat nvarchar(6) NOT NULL,
    Kasa nvarchar(3) NOT NULL,
    Datum datetime NOT NULL,
    Zakljucenje int NOT NULL,
    Total decimal(19, 4) NULL,
    TaxA decimal(19, 4) NULL,
    TaxB decimal(19, 4) NULL,
    TaxC decimal(19, 4) NULL,
    TaxD decimal(19, 4) NULL,
    TaxE decimal(19, 4) NULL,
    TaxF decimal(19, 4) NULL,
    TaxG decimal(19, 4) NULL,
    TaxH decimal(19, 4) NULL,
    OsnA decimal(18, 4) NULL,
    OsnB decimal(18, 4) NULL,
    OsnC decimal(18, 4) NULL,
    OsnD decimal(18, 4) NULL,
    OsnE decimal(18, 4) NULL,
    OsnF decimal(18, 4) NULL,
    OsnG decimal(18, 4) NULL,
    OsnH decimal(18, 4) NULL,
    StopaA decimal(5, 2) NULL,
    StopaB decimal(5, 2) NULL,
    StopaC decimal(5, 2) NULL,
    StopaD decimal(5, 2) NULL,
    StopaE decimal(5, 2) NULL,
    StopaF decimal(5, 2) NULL,
    StopaG decimal(5, 2) NULL,
    StopaH decimal(5, 2) NULL,
    PorezA decimal(18, 4) NULL,
    PorezB decimal(18, 4) NULL,
    PorezC decimal(18, 4) NULL,
    PorezD decimal(18, 4) NULL,
    PorezE decimal(18, 4) NULL,
    PorezF decimal(18, 4) NULL,
    PorezG decimal(18, 4) NULL,
    PorezH decimal(18, 4) NULL,
    PosSerijskiBroj nvarchar(12) NULL,
    PosFM nvarchar(12) NULL,
    SisDatum datetime NULL,
    BrRacuna int NULL,
    BrPopusta int NULL,
    Popusti decimal(19, 4) NULL,
    BrStorna int NULL,
    Storna decimal(19, 4) NULL,
    BrArtikala int NULL,
    BrProdaja int NULL,
    Gotovina decimal(19, 4) NULL,
    Cek decimal(19, 4) NULL,
    Kartice decimal(19, 4) NULL,
    Kredit decimal(19, 4) NULL,
    StornaTax decimal(19, 4) NULL,
    Depozit decimal(19, 4) NULL,
    Withdraw decimal(19, 4) NULL,
    OrderCount int NULL,
    OrderTotal decimal(19, 4) NULL,
    OrderTax decimal(19, 4) NULL,
    OffLineCount int NULL,
    OffLineTotal decimal(19, 4) NULL,
    OffLineTax decimal(19, 4) NULL,
    AvansCount int NULL,
    AvansTotal decimal(19, 4) NULL,
    AvansTax decimal(19, 4) NULL,
    OperaterCode nvarchar(10) NULL,
    OperaterName nvarchar(50) NULL,
    TcrCode nvarchar(10) NULL,
    BusinessUnitCode nvarchar(10) NULL,
    CONSTRAINT PK_Zakljucenja PRIMARY KEY (Id)
)
GO
CREATE UNIQUE INDEX IX_Objekat_Kasa_Zakljucenje_Datum ON dbo.Zakljucenja (Objekat, Kasa, Zakljucenje, Datum)
GO

CREATE TABLE dbo.Kategorije (
    Kategorija int NOT NULL,
    Ime nvarchar(50) NULL,
    Nivo int NOT NULL DEFAULT (0),
    CONSTRAINT PK_Kategorije PRIMARY KEY (Kategorija)
)
GO

CREATE TABLE dbo.Placanje (
    Placanje int NOT NULL,
    VrstaPlacanja nvarchar(30) NULL,
    CONSTRAINT PK_Placanje PRIMARY KEY (Placanje)
)
GO

INSERT INTO dbo.Placanje (Placanje, VrstaPlacanja) VALUES (1, N'Račun'), (2, N'Gotovina'), (3, N'Kartica'), (4, N'Biznis Kartica'), (5, N'Porudžba'), (6, N'Avans')
GO

CREATE TABLE dbo.PrenosLog (
    Id int NOT NULL IDENTITY(1,1),
    Dokument nvarchar(50) NULL,
    Datum datetime NULL,
    Centar nvarchar(10) NULL,
    Broj int NULL,
    BrojOriginal int NULL,
    StatusD tinyint NULL,
    Promena smallint NULL,
    RadnaStanica nvarchar(50) NULL,
    DatumPrenosa datetime NULL,
    Sadrzaj nvarchar(max) NULL,
    SadrzajBin varbinary(max) NULL,
    CONSTRAINT PK_PrenosLog PRIMARY KEY (Id)
)
GO

CREATE TABLE dbo.Racun0 (
    Broj int NOT NULL,
    Partner nvarchar(6) NULL,
    Datum datetime NULL,
    Placanje int NULL,
    Objekat nvarchar(3) NULL,
    Dokument nvarchar(15) NULL,
    Promena int NULL,
    TekstPre nvarchar(255) NULL,
    CONSTRAINT PK_Racun0 PRIMARY KEY (Broj)
)
GO

CREATE TABLE dbo.Racun (
    Broj int NOT NULL,
    RedBroj int NOT NULL,
    Sifra int NULL,
    Kolicina decimal(10, 4) NULL,
    Cena decimal(10, 4) NULL,
    Rabat decimal(10, 4) NULL,
    Stopa decimal(10, 4) NULL,
    CONSTRAINT PK_Racun PRIMARY KEY (Broj, RedBroj),
    CONSTRAINT FK_Racun_Racun0 FOREIGN KEY (Broj) REFERENCES dbo.Racun0 (Broj) ON DELETE CASCADE
)
GO

CREATE TABLE dbo.VrstePromena (
    Promena int NOT NULL,
    Naziv nvarchar(50) NULL,
    Prefiks nvarchar(7) NULL,
    CONSTRAINT PK_VrstePromena PRIMARY KEY (Promena)
)
GO

INSERT INTO dbo.VrstePromena (Promena, Naziv) VALUES (211, N'Račun'), (212, N'Gotovina'), (213, N'Kartica'), (214, N'Biznis Kartica'), (215, N'Porudžba'), (216, N'Avans')
GO

CREATE TABLE dbo.RekDanKase (
    IDPaz int NOT NULL IDENTITY(1,1),
    Datum datetime NULL,
    Objekat nvarchar(6) NULL,
    Kasa nvarchar(3) NULL,
    Partner nvarchar(8) NULL,
    Dokument nvarchar(50) NULL,
    Placanje smallint NULL,
    VrstaPlacanja nvarchar(30) NULL,
    Kartica nvarchar(50) NULL,
    IznosA decimal(19, 4) NULL,
    PorezA decimal(19, 4) NULL,
    PopustA decimal(19, 4) NULL,
    IznosB decimal(19, 4) NULL,
    PorezB decimal(19, 4) NULL,
    PopustB decimal(19, 4) NULL,
    IznosC decimal(19, 4) NULL,
    PorezC decimal(19, 4) NULL,
    PopustC decimal(19, 4) NULL,
    IznosD decimal(19, 4) NULL,
    PorezD decimal(19, 4) NULL,
    PopustD decimal(19, 4) NULL,
    IznosE decimal(19, 4) NULL,
    PorezE decimal(19, 4) NULL,
    PopustE decimal(19, 4) NULL,
    Svega decimal(19, 4) NULL,
    Iznos2 decimal(19, 4) NULL,
    IznosTr decimal(19, 4) NULL,
    Avans decimal(19, 4) NULL,
    Broj int NULL,
    OtpremnicaRacun bit NOT NULL DEFAULT (0),
    InvoiceFiskType int NOT NULL DEFAULT (0),
    CONSTRAINT PK_RekDanKase PRIMARY KEY (IDPaz)
)
GO

-- The transfer part's own tables (006, Kasa2011Entities): price lists, costings, levellings, stocktakes.

CREATE TABLE dbo.Cenovnici (
    CenovnikId nvarchar(10) NOT NULL,
    Opis nvarchar(50) NULL,
    Osnovni bit NULL,
    SaPdv bit NULL,
    Datum datetime NULL,
    CONSTRAINT PK_Cenovnici PRIMARY KEY (CenovnikId)
)
GO

CREATE TABLE dbo.Cenovnik (
    CenovnikId nvarchar(10) NOT NULL,
    Sifra int NOT NULL,
    Cena decimal(19, 4) NULL,
    CONSTRAINT PK_Cenovnik PRIMARY KEY (CenovnikId, Sifra)
)
GO

CREATE TABLE dbo.KalkMP0 (
    Broj int NOT NULL,
    Dokument nvarchar(15) NULL,
    Datum datetime NULL,
    Objekat nvarchar(3) NULL,
    Promena int NULL,
    Prenet tinyint NULL,
    StatusD tinyint NULL,
    CONSTRAINT PK_KalkMP0 PRIMARY KEY (Broj)
)
GO

CREATE TABLE dbo.KalkMp (
    Broj int NOT NULL,
    RedBroj int NOT NULL,
    CONSTRAINT PK_KalkMp PRIMARY KEY (Broj, RedBroj),
    CONSTRAINT FK_KalkMp_KalkMP0 FOREIGN KEY (Broj) REFERENCES dbo.KalkMP0 (Broj) ON DELETE CASCADE
)
GO

CREATE TABLE dbo.NivelMP0 (
    Broj int NOT NULL,
    CONSTRAINT PK_NivelMP0 PRIMARY KEY (Broj)
)
GO

CREATE TABLE dbo.NivelMP (
    Broj int NOT NULL,
    RedBroj int NOT NULL,
    CONSTRAINT PK_NivelMP PRIMARY KEY (Broj, RedBroj),
    CONSTRAINT FK_NivelMP_NivelMP0 FOREIGN KEY (Broj) REFERENCES dbo.NivelMP0 (Broj) ON DELETE CASCADE
)
GO

CREATE TABLE dbo.Popis0 (
    Broj int NOT NULL,
    Dokument nvarchar(15) NULL,
    Datum datetime NULL,
    Objekat nvarchar(3) NULL,
    Promena int NULL,
    Protokol int NULL,
    Knjizeno bit NULL,
    Iznos decimal(19, 4) NULL,
    Popis nvarchar(50) NULL,
    Prenet tinyint NULL,
    StatusD tinyint NULL,
    CONSTRAINT PK_Popis0 PRIMARY KEY (Broj)
)
GO

CREATE TABLE dbo.Popis1 (
    Broj int NOT NULL,
    RedBroj int NOT NULL,
    Sifra int NULL,
    Artikal nvarchar(13) NULL,
    Naziv nvarchar(100) NULL,
    Tarifa nvarchar(4) NULL,
    Barkod nvarchar(13) NULL,
    Kolicina decimal(19, 4) NULL,
    Cena decimal(19, 4) NULL,
    Iznos decimal(19, 4) NULL,
    KKolicina decimal(19, 4) NULL,
    kIznos decimal(19, 4) NULL,
    Protokol int NULL,
    Jm nvarchar(3) NULL,
    IznosPoreza decimal(19, 4) NULL,
    Stopa decimal(10, 4) NULL,
    KCena decimal(19, 4) NULL,
    Dobavljac nvarchar(6) NULL,
    CONSTRAINT PK_Popis1 PRIMARY KEY (Broj, RedBroj),
    CONSTRAINT FK_Popis1_Popis0 FOREIGN KEY (Broj) REFERENCES dbo.Popis0 (Broj) ON DELETE CASCADE
)
GO
