/*
 * Runs the end of day for store T4 on a database built for each test from the schema and the
 * pos*.sql procedure scripts. Pripremi points the static connection strings, register and store at
 * that database and adds two articles. Prodaj saves receipts, NapuniTabele fills the day's tables,
 * and Zakljuci closes the day. The tests then query the database with Dapper to check totals, one
 * document per payment type, the stock taken off, sending to the central server, and document
 * numbering. Disposing NovaBaza restores the earlier connection string and drops the database.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Dapper;
using Xunit;
using ZaltaRio.Data;
using ZaltaRio.DataAccess;
using ZaltaRio.Prenos;
using ZaltaRio.Tests.DataAccess;

namespace ZaltaRio.Tests.Prenos
{
    /// <summary>The end of day tests run alone: the settings they set are static.</summary>
    [CollectionDefinition("KrajDana", DisableParallelization = true)]
    public class KrajDanaKolekcija { }

    /// <summary>End of day (T4) on the procedures it runs.</summary>
    [Collection("KrajDana")]
    public class KrajDanaTests
    {
        /// <summary>A new database on the SQL Server stand-in, made from the schema (KasaDb.sql) and the procedure scripts.</summary>
        sealed class NovaBaza : IDisposable
        {
            /// <summary>
            /// The name is T4 plus the first 10 characters of a dash-free Guid, so databases from
            /// different runs do not clash.
            /// </summary>
            readonly string _ime = "T4" + Guid.NewGuid().ToString("N").Substring(0, 10);
            /// <summary>
            /// The connection string in use at creation is kept, because Pripremi overwrites the
            /// static setting and Dispose must restore it.
            /// </summary>
            readonly string _ranije = OpcijeDataLib.Konekcija;
            public readonly string Konekcija;

            public NovaBaza()
            {
                Konekcija = KasaDbFixture.Create(_ime);
                // Runs every pos*.sql script in the output folder against the new database, in the
                // order GetFiles lists them.
                KasaDbFixture.Exec(_ime, Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "pos*.sql").Select(File.ReadAllText).ToArray());
            }

            public void Dispose()
            {
                OpcijeDataLib.Konekcija = _ranije;
                // SQL Server cannot drop a database while pooled connections hold it open, so the
                // pools are cleared before the DROP.
                SqlConnection.ClearAllPools();
                KasaDbFixture.Exec("master", "DROP DATABASE " + _ime);
            }
        }

        static readonly DateTime Dan = new DateTime(2030, 5, 6);

        /// <summary>One receipt sold on register 9 of store T4; lines are (article, quantity, price, discount, tax group, rate).</summary>
        static void Prodaj(KasaUow uow, int sat, int placanje, bool fiskalizovan, string dokument, params (int, decimal, decimal, decimal, string, decimal)[] stavke)
        {
            // The receipt is dated sat hours into Dan. fiskalizovan sets PoslatNaFp, and the first
            // test shows that only receipts with it set count in the day.
            var racun = new KasaFp { Datum = Dan.AddHours(sat), Objekat = "T4", Kasa = "9", Placanje = placanje, Dokument = dokument, PoslatNaFp = fiskalizovan };
            foreach (var (sifra, kolicina, cena, rabat, tarifa, stopa) in stavke)
                racun.KasaFpSts.Add(new KasaFpSt { Sifra = sifra, Kolicina = kolicina, Cena = cena, Rabat = rabat, TarifaA = tarifa, Stopa = stopa, Kasa = "9" });
            uow.InserOrUpdate(racun, true);
        }

        /// <summary>Store T4, register 9, on the new database, with two articles in stock.</summary>
        static KasaUow Pripremi(NovaBaza baza)
        {
            // Setting both connection strings and the static store and register of KasaUow makes
            // the KasaUow returned below save into this database for store T4 and register 9.
            OpcijeDataLib.Konekcija = Opcije.Konekcija = baza.Konekcija;
            KasaUow.Kasa = "9";
            KasaUow.Objekat = Opcije.Objekat = "T4";
            using (var c = new SqlConnection(baza.Konekcija))
            {
                // Both articles start with stock 10 in ArtikliFP and in Stanje for T4, and the
                // tests check that both tables lose what was sold.
                c.Execute("INSERT INTO ArtikliFP (Sifra, NazivArtikla, Tarifa, Cena, Zalihe, Marker, SlobodnaCena, Decimale) VALUES (@Sifra, @Naziv, @Tarifa, @Cena, 10, 0, 0, 0)",
                    new[] { new { Sifra = 1, Naziv = "Hleb", Tarifa = "P1", Cena = 5m }, new { Sifra = 2, Naziv = "Mleko", Tarifa = "P2", Cena = 2.1m } });
                c.Execute("INSERT INTO Stanje (Objekat, Sifra, Zalihe) VALUES (@Objekat, @Sifra, 10)", new[] { new { Objekat = "T4", Sifra = 1 }, new { Objekat = "T4", Sifra = 2 } });
            }
            return new KasaUow();
        }

        /// <summary>The end of day of store T4 on Dan, its errors collected in greske.</summary>
        static KrajDana Kraj(NovaBaza baza, List<Exception> greske)
        {
            var kraj = new KrajDana { Konekcija = baza.Konekcija, Objekat = "T4", Datum = Dan };
            // Errors reach the test through the Greska event, so collecting them lets each test
            // assert that none were raised.
            kraj.Greska += (s, e) => greske.Add(e);
            return kraj;
        }

        /// <summary>The end of day of store T4 on Dan fills its tables and closes the day without errors.</summary>
        static void ZakljuciDan(NovaBaza baza)
        {
            var greske = new List<Exception>();
            var kraj = Kraj(baza, greske);
            kraj.NapuniTabele(false);
            // Zakljuci reports success with true, and the list must stay empty across both steps.
            Assert.True(kraj.Zakljuci());
            Assert.Empty(greske);
        }

        [Fact]
        public void KrajDanaZakljucujeDanSaGotovinomIKarticom()
        {
            using (var baza = new NovaBaza())
            {
                var uow = Pripremi(baza);
                Prodaj(uow, 9, 2, true, "1", (1, 2m, 5m, 0m, "A", 21m), (2, 1m, 2.1m, 0m, "B", 7m));    // cash 12.10
                Prodaj(uow, 10, 3, true, "2", (2, 2m, 2.1m, 10m, "B", 7m), (1, 1m, 1.57m, 0m, "A", 21m)); // card 5.35
                Prodaj(uow, 12, 2, false, "", (1, 1m, 5m, 0m, "A", 21m));                                 // not fiscalised
                // A closing record for register 9 with the same totals as the receipts is added
                // before NapuniTabele. Ispravan is then expected to be true.
                uow.ZakljucenjaInsert(new Zakljucenja { Objekat = "T4", Kasa = "9", Datum = Dan, Total = 17.45m, Gotovina = 12.10m, Kartice = 5.35m });

                var greske = new List<Exception>();
                var kraj = Kraj(baza, greske);
                kraj.NapuniTabele(false);
                Assert.Empty(greske);
                // Only fiscalised receipts count: 12.10 cash plus 5.35 card gives 17.45, and the
                // third receipt's 5.00 is left out. Group B is 2.10 + 3.78 = 5.88, where 3.78 is 2
                // × 2.10 less 10 %.
                Assert.Equal(17.45m, kraj.ZbirRekDanKase.Svega);
                Assert.Equal(12.10m, kraj.Gotovina);
                Assert.Equal(5.35m, kraj.RekapPlacanja.Single(r => r.Placanje == 3).Svega);
                Assert.Equal(5.88m, kraj.ZbirRekDanKase.IznosB);
                Assert.True(kraj.Ispravan);

                Assert.True(kraj.Zakljuci());
                Assert.Empty(greske);
                using (var c = new SqlConnection(baza.Konekcija))
                {
                    // The day gives one Izlaz0 document per payment type, cash then card, and each
                    // must be posted.
                    var dok = c.Query("SELECT Broj, Dokument, Promena, Iznos, Knjizeno FROM Izlaz0 ORDER BY Promena").ToList();
                    Assert.Equal(new[] { "T4-0506-G", "T4-0506-C" }, dok.Select(d => (string)d.Dokument));
                    Assert.Equal(new[] { 12.10m, 5.35m }, dok.Select(d => (decimal)d.Iznos));
                    Assert.All(dok, d => Assert.True((bool)d.Knjizeno));
                    var gotovina = c.Query("SELECT Sifra, Kolicina, Iznos FROM Izlaz WHERE Broj = @Broj ORDER BY Sifra", new { Broj = (int)dok[0].Broj }).ToList();
                    // The cash document has a line per article, 2 of article 1 and 1 of article 2,
                    // which add to 12.10.
                    Assert.Equal(new[] { 2m, 1m }, gotovina.Select(s => (decimal)s.Kolicina));
                    Assert.Equal(12.10m, gotovina.Sum(s => (decimal)s.Iznos));
                    // Article 1 sold 2 + 1 = 3 and article 2 sold 1 + 2 = 3 on fiscalised
                    // receipts, so each has 10 − 3 = 7 in both tables. The unfiscalised receipt
                    // takes nothing.
                    Assert.Equal(new[] { 7m, 7m }, c.Query<decimal>("SELECT Zalihe FROM Stanje ORDER BY Sifra"));
                    Assert.Equal(new[] { 7m, 7m }, c.Query<decimal>("SELECT Zalihe FROM ArtikliFP ORDER BY Sifra"));
                }

                // The day's documents go to the central server, which marks them as sent.
                Assert.True(kraj.PosaljiPazarEF());
                Assert.Empty(greske);
                using (var c = new SqlConnection(baza.Konekcija))
                    Assert.Equal(new[] { 5, 5 }, c.Query<int>("SELECT Prenet FROM Izlaz0 ORDER BY Promena"));

                // A second closing of the same day finds its documents and posts nothing again.
                kraj.NapuniTabele(true);
                using (var c = new SqlConnection(baza.Konekcija))
                {
                    // Still two documents and stock 7 after the repeat, so nothing was posted
                    // twice.
                    Assert.Equal(2, c.ExecuteScalar<int>("SELECT COUNT(*) FROM Izlaz0"));
                    Assert.Equal(7m, c.ExecuteScalar<decimal>("SELECT Zalihe FROM Stanje WHERE Sifra = 1"));
                }
            }
        }

        [Fact]
        public void KrajDanaDajeJedanDokumentPoNacinuPlacanja()
        {
            using (var baza = new NovaBaza())
            {
                var uow = Pripremi(baza);
                Prodaj(uow, 9, 2, true, "1", (1, 1m, 5m, 0m, "A", 21m));
                Prodaj(uow, 10, 2, true, "2", (2, 1m, 2.1m, 0m, "B", 7m));
                Prodaj(uow, 11, 3, true, "3", (2, 1m, 2.1m, 0m, "B", 7m));
                Prodaj(uow, 12, 3, true, "4", (1, 1m, 5m, 0m, "A", 21m));
                // A cash receipt of another fiscal invoice type, and a card receipt of a customer.
                using (var c = new SqlConnection(baza.Konekcija))
                    c.Execute("UPDATE KasaFP SET InvoiceFiskType = 4 WHERE Dokument = '2'; UPDATE KasaFP SET Partner = 'K001' WHERE Dokument = '4'");

                // Despite the other invoice type on receipt 2 and the customer on receipt 4, the
                // day gives two documents: cash 5.00 + 2.10 = 7.10 and card 2.10 + 5.00 = 7.10.
                ZakljuciDan(baza);
                using (var c = new SqlConnection(baza.Konekcija))
                {
                    var dok = c.Query("SELECT Dokument, Iznos FROM Izlaz0 ORDER BY Promena").ToList();
                    Assert.Equal(new[] { ("T4-0506-G", 7.10m), ("T4-0506-C", 7.10m) }, dok.Select(d => ((string)d.Dokument, (decimal)d.Iznos)));
                    // Four units in all, one per receipt, so each article drops from 10 to 8.
                    Assert.Equal(4m, c.ExecuteScalar<decimal>("SELECT SUM(Kolicina) FROM Izlaz"));
                    Assert.Equal(new[] { 8m, 8m }, c.Query<decimal>("SELECT Zalihe FROM Stanje ORDER BY Sifra"));
                }
            }
        }

        [Fact]
        public void KrajDanaDajeRacunimaBrojIzaNenumerickogDokumenta()
        {
            using (var baza = new NovaBaza())
            {
                var uow = Pripremi(baza);
                // Gives the document kind the prefix R and adds an earlier document RN12345, whose
                // part after the prefix is not a number.
                using (var c = new SqlConnection(baza.Konekcija))
                    c.Execute("UPDATE VrstePromena SET Prefiks = 'R' WHERE Promena = 211; " +
                        "INSERT INTO Izlaz0 (Broj, Dokument, Datum, Partner, Placanje, Objekat, Promena, Placeno, Knjizeno, ok) VALUES (1, 'RN12345', '2030-05-01', '0000', 1, 'T4', 211, 0, 0, 0)");
                Prodaj(uow, 9, 1, true, "1", (1, 1m, 5m, 0m, "A", 21m));
                Prodaj(uow, 10, 1, true, "2", (2, 1m, 2.1m, 0m, "B", 7m));

                ZakljuciDan(baza);
                // The highest "RN12345" has no numeric tail, so each invoice takes its receipt number after the prefix.
                using (var c = new SqlConnection(baza.Konekcija))
                    Assert.Equal(new[] { "R000001", "R000002" }, c.Query<string>("SELECT Dokument FROM Izlaz0 WHERE Broj > 1 ORDER BY Dokument"));
            }
        }
    }
}
