/*
 * Tests the data layer's KasaUow against a real database that the shared KasaDbFixture builds,
 * with one test per data job and one for refusals. Before each test, the constructor points
 * OpcijeDataLib.Konekcija at the fixture's database, and Register fills the static register and
 * outlet that KasaUow reads. Receipt builds receipts in memory; they are saved through KasaUow and
 * read back through new KasaUow instances or through raw SQL via Scalar. All tests share one
 * database and run one at a time, so each test that writes receipts uses its own register number
 * to keep its rows and reports apart.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Xunit;
using ZaltaRio.Data;
using ZaltaRio.DataAccess;

namespace ZaltaRio.Tests.DataAccess
{
    /// <summary>
    /// The data jobs D1–D6 through KasaUow, as the register program calls it, against a new KasaDb on
    /// the SQL Server stand-in.
    /// </summary>
    [Collection("KasaDb")]
    public class KasaUowTests
    {
        /// <summary>
        /// The fixture is shared by the whole "KasaDb" collection; the older-database test uses its
        /// Name to derive a second database name.
        /// </summary>
        private readonly KasaDbFixture _db;

        /// <summary>
        /// xUnit builds a new instance for every test, so the connection is reset before each one,
        /// including after a test that switched it to another database.
        /// </summary>
        public KasaUowTests(KasaDbFixture db)
        {
            _db = db;
            OpcijeDataLib.Konekcija = db.Konekcija;
        }

        /// <summary>The register and outlet the program's start sets for KasaUow and OpcijeDataLib.</summary>
        private static void Register(string kasa)
        {
            // KasaUow and OpcijeDataLib each keep their own static copy of the register and
            // outlet, so both are set; a test that leaves KasaUow.Kasa null sees the insert
            // refused.
            KasaUow.Kasa = kasa;
            KasaUow.Objekat = "01";
            OpcijeDataLib.KasaBroj = kasa;
            OpcijeDataLib.Objekat = "01";
            OpcijeDataLib.Operater = "1";
        }

        /// <summary>
        /// Each line is taxed at letter A, 21 percent. The header totals are summed from the lines'
        /// own Iznos and IznosPoreza; e.g. lines (10, 2, 12.10), (11, 1, 5.00) and (12, 3, 1.00)
        /// give 24.20 + 5.00 + 3.00 = 32.20.
        /// </summary>
        private static KasaFp Receipt(string kasa, params (int sifra, decimal kolicina, decimal cena)[] lines)
        {
            // Broj starts at -1; the saved receipt comes back with the number it was given,
            // 2000001 for the first receipt of register 2 in D1.
            var k = new KasaFp { Broj = -1, Kasa = kasa, Objekat = "01", Placanje = 2 };
            foreach (var l in lines)
                k.KasaFpSts.Add(new KasaFpSt { Sifra = l.sifra, Kolicina = l.kolicina, Cena = l.cena, TarifaA = "A", Stopa = 21, Kasa = kasa });
            // Cash is set to the full amount, so a card or advance receipt must zero Gotovina
            // itself, as D4 and D5 do.
            k.Gotovina = k.Iznos = k.KasaFpSts.Sum(s => s.Iznos);
            k.IznosPdv = k.KasaFpSts.Sum(s => s.IznosPoreza);
            return k;
        }

        /// <summary>
        /// Opens a new connection from the current OpcijeDataLib.Konekcija on every call, so it
        /// follows the switch to the older database.
        /// </summary>
        private object Scalar(string sql, params SqlParameter[] p)
        {
            using (var con = new SqlConnection(OpcijeDataLib.Konekcija))
            using (var cmd = new SqlCommand(sql, con))
            {
                con.Open();
                cmd.Parameters.AddRange(p);
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void D1_ReceiptInsertedReloadedLinesVoidedAndDeletedThenDeleted()
        {
            Register("2");
            var uow = new KasaUow();
            var racun = uow.InserOrUpdate(Receipt("2", (10, 2, 12.10m), (11, 1, 5.00m), (12, 3, 1.00m)));

            // The line numbers are expected to be given in order from 1, whatever the lines held
            // before.
            Assert.Equal(2000001, racun.Broj);
            Assert.Equal(new[] { 1, 2, 3 }, racun.KasaFpSts.Select(s => s.RedBroj).OrderBy(r => r));

            var ucitan = new KasaUow().GetKasaFpSaStavkama("2", racun.Broj);
            Assert.Equal(32.20m, ucitan.Iznos);
            Assert.Equal(12.10m, ucitan.KasaFpSts.Single(s => s.RedBroj == 1).Cena);
            Assert.Equal(2.000m, ucitan.KasaFpSts.Single(s => s.RedBroj == 1).Kolicina);

            // An update with a line at quantity 0 changes the others and deletes that line.
            ucitan.KasaFpSts.Single(s => s.RedBroj == 2).Kolicina = 4;
            ucitan.KasaFpSts.Single(s => s.RedBroj == 3).Kolicina = 0;
            var izmenjen = new KasaUow().InserOrUpdate(ucitan);
            Assert.Equal(new[] { 1, 2 }, izmenjen.KasaFpSts.Select(s => s.RedBroj).OrderBy(r => r));
            // The quantity is read with plain SQL, so the check is of what reached the table.
            Assert.Equal(4m, Convert.ToDecimal(Scalar("SELECT Kolicina FROM KasaFPSt WHERE Broj = @b AND RedBroj = 2", new SqlParameter("@b", racun.Broj))));

            uow = new KasaUow();
            Assert.True(uow.StornoStavke(racun.Broj, 1).Storno);
            Assert.True(uow.StornoStavkeBrisi(racun.Broj, 2));
            Assert.False(uow.StornoStavkeBrisi(racun.Broj, 2));
            var stavke = new KasaUow().KasaFpSts.Where(s => s.Broj == racun.Broj).ToList();
            Assert.Equal(true, stavke.Single().Storno);

            new KasaUow().DeleteKasaFp(racun);
            Assert.False(new KasaUow().KasaFps.Any(k => k.Broj == racun.Broj));
            // Deleting the receipt is expected to remove its lines as well, checked straight in
            // KasaFPSt.
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM KasaFPSt WHERE Broj = @b", new SqlParameter("@b", racun.Broj))));
        }

        [Fact]
        public void D2_ArtikalImportCopiesAnArticleWithItsTariffLetter()
        {
            // Article 502 names tariff 'X', which is not in Tarife, so its letter must come from
            // the tariff rule.
            KasaDbFixture.Exec(_db.Name,
                "INSERT INTO Tarife (Tarifa, TarifaA, NazivTarife, Fazni, ZbirnaStopa) VALUES ('T21', 'A', 'PDV 21', 0, 21)",
                "INSERT INTO Artikli (Sifra, Artikal, NazivArtikla, Barkod, JM, Tarifa, Cena, Kategorija) VALUES (501, '501', N'Čokolada za kuvanje', '3870001', 'kom', 'T21', 2.49, 7)",
                "INSERT INTO Artikli (Sifra, Artikal, NazivArtikla, JM, Tarifa, Cena) VALUES (502, '502', 'Bez tarife', 'kom', 'X', 1.00)");

            // A price of 0 keeps the price from Artikli (2.49), while a non-zero price (2.99
            // below) replaces it.
            var art = new KasaUow().ArtikalImport(501, 0);
            Assert.Equal("Čokolada za kuvanje", art.NazivArtikla);
            Assert.Equal("A", art.Tarifa);
            Assert.Equal(2.49m, art.Cena);
            Assert.Equal(7, art.Kategorija);

            // A second import updates the price; an unknown tariff takes the first one over 15 percent.
            Assert.Equal(2.99m, new KasaUow().ArtikalImport(501, 2.99m).Cena);
            Assert.Equal("A", new KasaUow().ArtikalImport(502, 0).Tarifa);
            // Repeated imports of 501 update its row rather than adding one, so 501 and 502 give
            // exactly two rows.
            Assert.Equal(2, new KasaUow().ArtikliFpsList.Count(a => a.Sifra >= 501 && a.Sifra <= 502));

            // A name longer than the register's 50 characters is cut to 50, on the first import and on the next.
            string dug = new string('x', 60);
            KasaDbFixture.Exec(_db.Name, "INSERT INTO Artikli (Sifra, Artikal, NazivArtikla, JM, Tarifa, Cena) VALUES (503, '503', '" + dug + "', 'kom', 'T21', 1.00)");
            Assert.Equal(dug.Substring(0, 50), new KasaUow().ArtikalImport(503, 0).NazivArtikla);
            Assert.Equal(1.50m, new KasaUow().ArtikalImport(503, 1.50m).Cena);

            // A partial update stores a new name, unit and tariff at the same price, also of an article without a barcode.
            new KasaUow().ArtikliFpUpdate(new List<ArtikliFp> { new ArtikliFp { Sifra = 502, NazivArtikla = "Sok", Jm = "l", Tarifa = "B", Cena = 1.00m } }, false);
            var sok = new KasaUow().ArtikliFpsList.Single(a => a.Sifra == 502);
            Assert.Equal(("Sok", "l", "B"), (sok.NazivArtikla, sok.Jm, sok.Tarifa));

            // A full update stores the new name and unit.
            new KasaUow().ArtikliFpUpdate(new List<ArtikliFp> { new ArtikliFp { Sifra = 501, NazivArtikla = "Čokolada", Jm = "kg", Tarifa = "A", Cena = 2.99m } });
            var cokolada = new KasaUow().ArtikliFpsList.Single(a => a.Sifra == 501);
            Assert.Equal(("Čokolada", "kg"), (cokolada.NazivArtikla, cokolada.Jm));
        }

        /// <summary>
        /// ValidatePartner answers with the company name of a known code and null for an unknown
        /// one. PartnerId and Depozit.Id are expected to be filled by the database on SaveChanges.
        /// </summary>
        [Fact]
        public void D3_PartnerDepositAndCompany()
        {
            var uow = new KasaUow();
            uow.PartneriInsert(new Partneri { Partner = "P0301", NazivFirme = "Kupac d.o.o.", Mesto = "Podgorica", Pib = "02012345", Bonitet = 2, Kupac = true, Tip = 89 });
            uow.SaveChanges();
            Assert.Equal("Kupac d.o.o.", new KasaUow().ValidatePartner("P0301"));
            Assert.Null(new KasaUow().ValidatePartner("P0399"));
            Assert.Contains(new KasaUow().Partneris.ToList(), p => p.Partner == "P0301" && p.PartnerId > 0);

            uow = new KasaUow();
            var dep = uow.DepozitInsert(new Depozit { Datum = DateTime.Now, Ulaz = 100.50m, Opis = "Depozit", Kasa = "3" });
            uow.SaveChanges();
            Assert.True(dep.Id > 0);
            Assert.Equal(100.50m, new KasaUow().Depozits.Single(d => d.Id == dep.Id).Ulaz);

            // A Firma with no Id is inserted and gets one; passing that Id back updates the same
            // row instead of adding a second row with Sifra "01".
            var firma = new KasaUow().UpsertFirma(new Firma { Sifra = "01", Naziv = "Prodavnica", Pib = "02999999", Mesto = "Bar" });
            Assert.True(firma.Id > 0);
            var izmena = new KasaUow().UpsertFirma(new Firma { Id = firma.Id, Sifra = "01", Naziv = "Prodavnica 2", Pib = "02999999", Mesto = "Budva" });
            Assert.Equal("Budva", izmena.Mesto);
            Assert.Equal("Prodavnica 2", new KasaUow().Firmas.Single(f => f.Sifra == "01").Naziv);
        }

        [Fact]
        public void D4_DayClosingNumbersTheDayAndTotalsAreRebuiltFromLines()
        {
            Register("4");
            var bez = Receipt("4", (20, 2, 12.10m));
            // The header totals are zeroed and cash is set to 20, so that UpdateTotals has to
            // rebuild them from the lines: 2 × 12.10 = 24.20, tax 24.20 × 21 / 121 = 4.20, and
            // cash becomes 24.20.
            bez.Iznos = 0;
            bez.IznosPdv = 0;
            bez.Gotovina = 20;
            var prvi = new KasaUow().InserOrUpdate(bez);
            var drugi = new KasaUow().InserOrUpdate(Receipt("4", (21, 1, 5.00m)));

            // The first closing of the day gets number 1. A second closing on the same day keeps
            // number 1 and replaces the total (29.20 becomes 30), leaving one row. Every receipt
            // of register 4 is then marked with closing 1 and ZakljucenDan.
            var z = new KasaUow().ZakljucenjaInsert(new Zakljucenja { Objekat = "01", Kasa = "4", Datum = DateTime.Today, Total = 29.20m });
            Assert.Equal(1, z.Zakljucenje);
            var ponovo = new KasaUow().ZakljucenjaInsert(new Zakljucenja { Objekat = "01", Kasa = "4", Datum = DateTime.Today, Total = 30m });
            Assert.Equal(1, ponovo.Zakljucenje);
            var zakljucenja = new KasaUow().Zakljucenjas.Where(x => x.Kasa == "4").ToList();
            Assert.Equal(30m, zakljucenja.Single().Total);
            Assert.All(new KasaUow().KasaFps.Where(k => k.Kasa == "4").ToList(), k => { Assert.Equal((short)1, k.Zakljucenje); Assert.True(k.ZakljucenDan); });

            new KasaUow().UpdateTotals(DateTime.Today);
            var popravljen = new KasaUow().KasaFps.Single(k => k.Broj == prvi.Broj);
            Assert.Equal(24.20m, popravljen.Iznos);
            Assert.Equal(4.20m, popravljen.IznosPdv);
            Assert.Equal(24.20m, popravljen.Gotovina);
            Assert.Equal(5.00m, new KasaUow().KasaFps.Single(k => k.Broj == drugi.Broj).Iznos);

            // A day without empty totals still gets its payment split: a card receipt nothing was paid on.
            Register("6");
            var kartica = Receipt("6", (22, 1, 5.00m));
            kartica.Placanje = 3;
            kartica.Gotovina = 0;
            var treci = new KasaUow().InserOrUpdate(kartica);
            new KasaUow().UpdateTotals(DateTime.Today);
            Assert.Equal(5.00m, new KasaUow().KasaFps.Single(k => k.Broj == treci.Broj).Kartica);
        }

        [Fact]
        public void D5_PeriodReportOfADay()
        {
            // Cash receipt: 24.20 + 10.70 = 34.90. Card receipt: 12.10. Sales are 47.00 in all.
            Register("5");
            new KasaUow().InserOrUpdate(Receipt("5", (30, 2, 12.10m), (31, 1, 10.70m)));
            var kartica = Receipt("5", (30, 1, 12.10m));
            kartica.Placanje = 3;
            kartica.Gotovina = 0;
            kartica.Kartica = kartica.Iznos;
            new KasaUow().InserOrUpdate(kartica);

            var r = new KasaUow().GetReportPeriod(DateTime.Today, DateTime.Today.AddDays(1), "01", "5");
            Assert.Equal(47.00m, r.TotalSales);
            // The first receipt's tax, 4.20 + 1.857 = 6.057, is stored as 6.05, and 6.05 + 2.10 =
            // 8.15. The tax group is instead computed from 47.00 × 21 / 121 = 8.157, which gives
            // 8.16.
            Assert.Equal(8.15m, r.Tax); // the sum of the stored IznosPDV, which SqlClient cut to 2 decimals
            var a = r.TaxReport.Single();
            Assert.Equal("A", a.TaxName);
            Assert.Equal(21m, a.TaxRate);
            Assert.Equal(47.00m, a.Total);
            Assert.Equal(8.16m, a.TaxAmount);
            Assert.Equal(34.90m, r.Payments.Single(p => p.PaymentInt == 0).Amount);
            Assert.Equal(12.10m, r.Payments.Single(p => p.PaymentInt == 1).Amount);
            // Both receipts of the day are counted as offline.
            Assert.Equal(2, r.OffLineCount);

            // From closings, before the day is closed: no tax groups yet, the sales and payments of the receipts.
            var z = new KasaUow().GetReportFromZakljucenja(DateTime.Today, DateTime.Today.AddDays(1), "01", "5");
            Assert.Equal(47.00m, z.TotalSales);
            Assert.Equal(0m, z.TaxReport.Single().Total);
            Assert.Equal(34.90m, z.Payments.Single(p => p.PaymentInt == 0).Amount);

            // A receipt paid by advance is listed under the advance in both reports.
            var avans = Receipt("5", (31, 1, 10.70m));
            avans.Gotovina = 0;
            avans.Avans = avans.Iznos;
            new KasaUow().InserOrUpdate(avans);
            Assert.Equal(10.70m, new KasaUow().GetReportPeriod(DateTime.Today, DateTime.Today.AddDays(1), "01", "5").Payments.Single(p => p.PaymentInt == 6).Amount);
            Assert.Equal(10.70m, new KasaUow().GetReportFromZakljucenja(DateTime.Today, DateTime.Today.AddDays(1), "01", "5").Payments.Single(p => p.PaymentInt == 6).Amount);

            // A day without receipts gives zero totals.
            var prazan = new KasaUow().GetReportPeriod(new DateTime(2026, 1, 4), new DateTime(2026, 1, 5), "01", "5");
            var prazanZ = new KasaUow().GetReportFromZakljucenja(new DateTime(2026, 1, 4), new DateTime(2026, 1, 5), "01", "5");
            Assert.Equal((0m, 0m, 0m, 0m), (prazan.TotalSales, prazan.Tax, prazan.DiscountReport.Total, prazanZ.TotalSales));
        }

        [Fact]
        public void D6_StructureCheckRunsThroughOnTheNewDatabase()
        {
            // The first run builds the rounding function and installs the procedures. The second
            // run at the end checks that a repeat on an already updated database passes without
            // error.
            new KasaUow().ProveriStrukturu();
            // It created the rounding function its procedures use.
            Assert.Equal(2.34m, Convert.ToDecimal(Scalar("SELECT dbo.BankersRound(2.345, 2)")));
            Assert.Equal(2.36m, Convert.ToDecimal(Scalar("SELECT dbo.BankersRound(2.355, 2)")));
            // It installed the procedure scripts it finds in the working folder.
            Assert.NotEqual(DBNull.Value, Scalar("SELECT OBJECT_ID('dbo.pos25_PazarDan')"));
            Assert.NotEqual(DBNull.Value, Scalar("SELECT OBJECT_ID('dbo.pos25_NapraviRacun')"));
            new KasaUow().ProveriStrukturu();
        }

        [Fact]
        public void D6_StructureCheckMakesFirmaIdAnIdentityFrom1000OnAnOlderDatabase()
        {
            // An older database: Firma.Id is a plain int, and the primary key PK_Firma is on Sifra.
            var stara = _db.Name + "Old";
            // A separate database is built, so that replacing Firma cannot affect the shared one.
            OpcijeDataLib.Konekcija = KasaDbFixture.Create(stara);
            try
            {
                KasaDbFixture.Exec(stara, "DROP TABLE Firma",
                    "CREATE TABLE Firma (Sifra nvarchar(2) NOT NULL, Id int NOT NULL, Firma nvarchar(150) NULL, CONSTRAINT PK_Firma PRIMARY KEY (Sifra))",
                    "INSERT INTO Firma (Sifra, Id, Firma) VALUES ('01', 1, 'Prodavnica')");
                new KasaUow().ProveriStrukturu();
                // Id is an identity from 1000: the firm there gets 1000, a new one 1001; Sifra is the key again.
                Assert.Equal(1000, Convert.ToInt32(Scalar("SELECT Id FROM Firma WHERE Sifra = '01'")));
                Assert.Equal(1001, Convert.ToInt32(Scalar("INSERT INTO Firma (Sifra, Firma) VALUES ('02', 'Druga'); SELECT Id FROM Firma WHERE Sifra = '02'")));
                // Sifra must be unique again, so a second '02' is refused by the server.
                Assert.Throws<SqlException>(() => Scalar("INSERT INTO Firma (Sifra, Firma) VALUES ('02', 'Treca')"));
                // The checks after Firma ran too.
                Assert.Equal(2.34m, Convert.ToDecimal(Scalar("SELECT dbo.BankersRound(2.345, 2)")));
                Assert.NotEqual(DBNull.Value, Scalar("SELECT OBJECT_ID('dbo.pos25_NapraviRacun')"));
                new KasaUow().ProveriStrukturu();
            }
            finally
            {
                // The shared connection is restored, and pooled connections are cleared before the
                // drop, since SQL Server cannot drop a database with open connections.
                OpcijeDataLib.Konekcija = _db.Konekcija;
                SqlConnection.ClearAllPools();
                KasaDbFixture.Exec("master", $"DROP DATABASE IF EXISTS [{stara}]");
            }
        }

        [Fact]
        public void RefusalsOfTheDataLayer()
        {
            // KasaFpInsert needs a register, and lines with a quantity and a price.
            KasaUow.Kasa = null;
            // Receipt still fills Kasa on the receipt itself; what is refused here is the static
            // KasaUow.Kasa being null.
            Assert.Throws<ArgumentException>(() => new KasaUow().KasaFpInsert(Receipt("7", (1, 1, 1m))));
            Register("7");
            // A zero quantity and a zero price are each refused on insert, though an update with
            // quantity 0 deletes a line (D1).
            Assert.Throws<ArgumentException>(() => new KasaUow().KasaFpInsert(Receipt("7", (1, 0, 1m))));
            Assert.Throws<ArgumentException>(() => new KasaUow().KasaFpInsert(Receipt("7", (1, 1, 0m))));

            // Updating a partner code that does not exist is refused, not inserted.
            Assert.Throws<ArgumentOutOfRangeException>(() => new KasaUow().PartneriUpdate("P0798", new Partneri { Partner = "P0798" }));

            // A second partner with the same code is refused by the database, and SaveChanges(true)
            // hands that on as GreskaBazeException.
            var uow = new KasaUow();
            uow.PartneriInsert(new Partneri { Partner = "P0701", NazivFirme = "Prvi", Bonitet = 1 });
            uow.SaveChanges();
            uow = new KasaUow();
            uow.PartneriInsert(new Partneri { Partner = "P0701", NazivFirme = "Drugi", Bonitet = 1 });
            Assert.Throws<GreskaBazeException>(() => uow.SaveChanges(true));

            // xUnit's Assert.Throws matches the exact type, so this requires a plain Exception and
            // not a subclass, with this message, for a receipt number that does not exist.
            var ex = Assert.Throws<Exception>(() => new KasaUow().ProveriPostojStorno(7999999));
            Assert.Equal("Ne postoji originalni račun", ex.Message);
        }
    }
}
