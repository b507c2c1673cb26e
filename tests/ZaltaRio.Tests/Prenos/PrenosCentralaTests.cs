/*
 * Checks the exchange between a shop database and the central server's file store. Each test
 * instance creates its own database from the schema and points the store (Skladiste) at the
 * server's data folder. It then sets the shared Opcije connection and shop code before building a
 * PrenosCentralaEf. Errors raised through Greska are collected and must stay empty. Receiving
 * tests seed the store with NaServeru and then read the tables. Sending tests seed the database,
 * then read what the store holds under Skladiste.Primljeno and check the local sent markers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Dapper;
using PrenosServer;
using Xunit;
using ZaltaRio.Tests.DataAccess;
using ZaltaRio.Prenos;
using ZaltaRio.Prenos.Data;
using ZaltaRio.Prenos.Helpers;
using ZaltaRio.Prenos.PrenosService;

namespace ZaltaRio.Tests.Prenos
{
    /// <summary>The transfers between the shop's database and the central server (stand-in stubs/PrenosServer).</summary>
    public class PrenosCentralaTests : IDisposable
    {
        /// <summary>
        /// Walks up from the test binaries' folder to the first one holding ZaltaRio.sln. The
        /// server's data folder is found relative to that root.
        /// </summary>
        static readonly string Koren = NadjiKoren();
        static readonly DateTime Dan = new DateTime(2030, 3, 4);
        /// <summary>
        /// "T6" plus ten hex digits of a new GUID gives each test instance a database name of its
        /// own. Dispose drops it by that name.
        /// </summary>
        readonly string _baza = "T6" + Guid.NewGuid().ToString("N").Substring(0, 10);
        readonly string _kon;
        /// <summary>
        /// Filled by the Greska handler that Prenos attaches. Each test asserts it is empty after
        /// the transfer.
        /// </summary>
        readonly List<Exception> _greske = new List<Exception>();

        static string NadjiKoren()
        {
            var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "ZaltaRio.sln"))) d = d.Parent;
            return d.FullName;
        }

        /// <summary>A new shop database from the schema, and the server stand-in's data folder.</summary>
        public PrenosCentralaTests()
        {
            // Create returns the connection string of the new database. It is set both here and in
            // Opcije, the static setting the transfer code reads.
            _kon = KasaDbFixture.Create(_baza);
            Skladiste.Folder = Path.Combine(Koren, ".run/PrenosServer/data");
            Opcije.Konekcija = _kon;
        }

        public void Dispose()
        {
            // The drop runs on master, because a database cannot be dropped over a connection to
            // itself.
            KasaDbFixture.Exec("master", "DROP DATABASE " + _baza);
        }

        PrenosCentralaEf Prenos(string objekat)
        {
            // Opcije.Objekat is static. The shop code a test passes here decides which documents
            // the transfer picks and what the sent ones carry, for example "T2" receives KMP-71
            // but not the X9 document.
            Opcije.Objekat = objekat;
            var p = new PrenosCentralaEf { Datum = Dan };
            p.Greska += (s, e) => _greske.Add(e);
            return p;
        }

        /// <summary>What the central server holds for the shops: a kind's list in place of the old one.</summary>
        static void NaServeru<T>(params T[] lista)
        {
            File.Delete(Skladiste.Putanja<T>());
            // The file of kind T is deleted first. The two-item predicate passed to Dodaj never
            // returns true.
            Skladiste.Dodaj("", lista, (a, b) => false);
        }

        [Fact]
        public void PrimiSifarnikePuniArtikleBarkodoveCenePartnereKategorijeITarife()
        {
            NaServeru(new Kategorije { Nivo = 0, Kategorija = 61, Ime = "Pice" }, new Kategorije { Nivo = 1, Kategorija = 62, Ime = "Sokovi" });
            NaServeru(new Tarife { Tarifa = "P21", NazivTarife = "PDV 21%", Republicki = 21, ZbirnaStopa = 21, TarifaA = "A" });
            NaServeru(new ArtikliPrenos { Sifra = 601, Artikal = "A601", NazivArtikla = "Sok jabuka", JM = "kom", Tarifa = "P21", Cena = 1.5m, Kategorija = 62, Decimale = false, PluFP = 77 },
                      new ArtikliPrenos { Sifra = 602, Artikal = "A602", NazivArtikla = "Voda 1,5l", JM = "kom", Tarifa = "P21", Cena = 0.8m, Kategorija = 61, Decimale = true });
            NaServeru(new Art3x { ID = "A601", Bar_code = "8600000000601", plu_naziv = "Sok jabuka" }, new Art3x { ID = "A999", Bar_code = "8600000000999" });
            NaServeru(new CenovnikPrenos { CenovnikId = "2", Sifra = 601, Cena = 1.45m }, new CenovnikPrenos { CenovnikId = "2", Sifra = 602, Cena = 0.75m },
                      new CenovnikPrenos { CenovnikId = "3", Sifra = 601, Cena = 9m });
            NaServeru(new Partneri { Partner = "P61", NazivFirme = "Kupac d.o.o.", PIB = "02000061", Ulica = "Njegoseva 1", Rok = 15 });
            // A local 602 already exists with name "Voda" and price 0.7. After receiving, it must
            // hold the server's "Voda 1,5l" and 0.8, so existing rows are overwritten.
            using (var c = new SqlConnection(_kon))
                c.Execute("INSERT INTO Artikli (Sifra, Artikal, NazivArtikla, Tarifa, Cena) VALUES (602, 'A602', 'Voda', 'P21', 0.7)");
            // Price list "2" is chosen: its two rows (1.45 and 0.75) are received, while list "3"
            // (601 at 9) is left out. The article's own price stays the server's Cena of 1.5.
            Opcije.Cenovnik = "2";
            // With PluFP reception on, 601 keeps its 77. 602 had no PluFP on the server and ends
            // with 0.
            Opcije.PrijemPluFP = true;

            Assert.True(Prenos("T1").PrimiSifarnike());

            Assert.Empty(_greske);
            using (var c = new SqlConnection(_kon))
            {
                Assert.Equal(new[] { "61 0 Pice", "62 1 Sokovi" }, c.Query<string>("SELECT CONCAT(Kategorija, ' ', Nivo, ' ', Ime) FROM Kategorije ORDER BY Kategorija"));
                Assert.Equal("P21 A 21", c.QuerySingle<string>("SELECT CONCAT(Tarifa, ' ', TarifaA, ' ', Republicki) FROM Tarife"));
                var art = c.Query<(int Sifra, string Naziv, decimal Cena, int PluFP)>("SELECT Sifra, NazivArtikla, Cena, PluFP FROM Artikli ORDER BY Sifra").ToList();
                Assert.Equal(new[] { (601, "Sok jabuka", 1.5m, 77), (602, "Voda 1,5l", 0.8m, 0) }, art);
                // The barcode of A999, an article the server list does not hold, does not arrive;
                // only A601's does.
                Assert.Equal("A601 8600000000601", c.QuerySingle<string>("SELECT CONCAT(ID, ' ', Bar_code) FROM Art3x"));
                Assert.Equal(new[] { "2 601 1.4500", "2 602 0.7500" }, c.Query<string>("SELECT CONCAT(CenovnikId, ' ', Sifra, ' ', Cena) FROM Cenovnik ORDER BY Sifra"));
                Assert.Equal("2", c.QuerySingle<string>("SELECT CenovnikId FROM Cenovnici"));
                Assert.Equal("P61 Kupac d.o.o. 02000061 15", c.QuerySingle<string>("SELECT CONCAT(Partner, ' ', NazivFirme, ' ', PIB, ' ', Rok) FROM Partneri"));
            }
        }

        [Fact]
        public void PrimaKalkulacijuNivelacijuIPopis()
        {
            // Only the document for shop T2 (KMP-71, with its two lines) is expected back. The X9
            // one is left out.
            NaServeru(new KalkMP0 { Broj = 71, Dokument = "KMP-71", Objekat = "T2", Datum = Dan, KalkMp = { new KalkMp { Broj = 71, RedBroj = 1 }, new KalkMp { Broj = 71, RedBroj = 2 } } },
                      new KalkMP0 { Broj = 72, Dokument = "KMP-72", Objekat = "X9", Datum = Dan });
            NaServeru(new NivelMP0 { Broj = 73, NivelMP = { new NivelMP { Broj = 73, RedBroj = 1 } } });
            // A stocktake over one 16 KB part comes in parts by its own call.
            var popis = new Popis0 { Broj = 74, Dokument = "POP-74", Objekat = "T2", Datum = Dan, Knjizeno = true, Protokol = 9 };
            // A fixed seed keeps the 900 lines the same on every run.
            var rnd = new Random(74);
            for (int i = 1; i <= 900; i++)
                popis.Popis1.Add(new Popis1 { Broj = 74, RedBroj = i, Sifra = 1000 + i, Naziv = "Artikal " + rnd.Next(), Kolicina = rnd.Next(1, 999), KKolicina = 5, Cena = rnd.Next(1, 99999) / 100m });
            // This guards the test's premise: the zipped XML must be over 16384 bytes, or the
            // stocktake would not be split into parts.
            Assert.True(Norvovik.Util.Zip.ZipString(PrenosCentralaEf.ToXml(popis)).Length > 16384);
            NaServeru(popis, new Popis0 { Broj = 75, Dokument = "POP-75", Objekat = "T2", Datum = Dan, Popis1 = { new Popis1 { Broj = 75, RedBroj = 1, Sifra = 2001, Kolicina = 3, Cena = 1m } } });
            // Local stocktake number 40 already exists, so the two received stocktakes are saved
            // under 41 and 42.
            using (var c = new SqlConnection(_kon))
                c.Execute("INSERT INTO Popis0 (Broj, Dokument, Objekat) VALUES (40, 'POP-40', 'T2')");
            var prenos = Prenos("T2");

            var kalk = prenos.PrimiKalkulacijeLista(true);
            var nivel = prenos.PrimiNivelacijeLista(true);
            prenos.PrimiPopis();

            Assert.Empty(_greske);
            Assert.Equal("KMP-71", Assert.Single(kalk).Dokument);
            Assert.Equal(2, kalk[0].KalkMp.Count);
            Assert.Equal(73, Assert.Single(nivel).Broj);
            Assert.Single(nivel[0].NivelMP);
            using (var c = new SqlConnection(_kon))
            {
                // Saved under the next local numbers, unposted, with the counted quantities cleared.
                Assert.Equal((41, false, 0), c.QuerySingle<(int, bool, int)>("SELECT Broj, Knjizeno, Protokol FROM Popis0 WHERE Dokument = 'POP-74'"));
                Assert.Equal(42, c.QuerySingle<int>("SELECT Broj FROM Popis0 WHERE Dokument = 'POP-75'"));
                var stavke = c.Query<(int RedBroj, int Sifra, decimal Kolicina, decimal KKolicina)>("SELECT RedBroj, Sifra, Kolicina, KKolicina FROM Popis1 WHERE Broj = 41 ORDER BY RedBroj").ToList();
                // Line numbers, codes and quantities match what the server sent, while KKolicina
                // (sent as 5) is stored as 0.
                Assert.Equal(popis.Popis1.Select(s => (s.RedBroj, s.Sifra.Value, s.Kolicina.Value, 0m)), stavke);
            }
        }

        [Fact]
        public void PosaljiPazarSaljeProdajuZakljucenjaIFiskalneRacune()
        {
            // Seed 63 fixes the 800 random lines. Each line's amount is quantity × price, and the
            // document total is their sum, so the server copy can be compared exactly.
            var rnd = new Random(63);
            var veliki = new Izlaz0 { Broj = 631, Objekat = "T3", Dokument = "T3-0304-G", Datum = Dan, Promena = 212, Placanje = 2, Knjizeno = true, Prenet = 0, ok = true, Iznos = 0 };
            for (int i = 1; i <= 800; i++)
            {
                var s = new Izlaz { Broj = 631, RedBroj = i, Sifra = rnd.Next(1, 99999), Kolicina = rnd.Next(1, 50), Cena = rnd.Next(1, 99999) / 100m, Tarifa = "P21", Porez = false, Knjizeno = true };
                s.Iznos = s.Kolicina * s.Cena;
                veliki.Iznos += s.Iznos;
                veliki.Izlaz.Add(s);
            }
            var mali = new Izlaz0 { Broj = 632, Objekat = "T3", Dokument = "T3-0304-C", Datum = Dan, Promena = 213, Placanje = 3, Knjizeno = true, Prenet = 0, ok = true, Iznos = 4.2m,
                Izlaz = { new Izlaz { Broj = 632, RedBroj = 1, Sifra = 5, Kolicina = 2, Cena = 2.1m, Iznos = 4.2m, Porez = false, Knjizeno = true } } };
            // Unposted, so it must not be sent and keeps Prenet 0 in the final check.
            var nijeKnjizen = new Izlaz0 { Broj = 633, Objekat = "T3", Dokument = "T3-0304-K", Datum = Dan, Promena = 214, Knjizeno = false, Prenet = 0, ok = true,
                Izlaz = { new Izlaz { Broj = 633, RedBroj = 1, Sifra = 5, Porez = false } } };
            using (var db = new Kasa2011Entities(_kon))
            {
                db.Izlaz0.AddRange(new[] { veliki, mali, nijeKnjizen });
                db.SaveChanges();
            }
            using (var c = new SqlConnection(_kon))
            {
                // The closure total is the large document plus 4.2, split into cash (Total − 4.2)
                // and cards (4.2).
                c.Execute("INSERT INTO Zakljucenja (Objekat, Kasa, Datum, Zakljucenje, Total, Gotovina, Kartice) VALUES ('T3', '1', @Dan, 12, @Total, @Total - 4.2, 4.2)", new { Dan, Total = veliki.Iznos + 4.2m });
                c.Execute("INSERT INTO KasaFP (Broj, Dokument, Datum, Objekat, Kasa, Promena, Placanje, Iznos, Knjizeno, ok, OtpremnicaRacun, OrderZatvoren, InvoiceFiskType, PoslatNaFP, Poslato, Stornirano) " +
                          "VALUES (@Broj, @Dokument, @Dan, 'T3', '1', 211, 3, 4.2, 0, 1, 0, 0, 0, @PoslatNaFP, 0, 0)",
                          new[] { new { Broj = 634, Dokument = "R634", Dan, PoslatNaFP = true }, new { Broj = 635, Dokument = "R635", Dan, PoslatNaFP = false } });
                c.Execute("INSERT INTO KasaFPSt (Broj, RedBroj, Sifra, Kolicina, Cena) VALUES (634, 1, 5, 2, 2.1)");
            }
            Opcije.SlanjeKasaFP = true;
            var prenos = Prenos("T3");

            Assert.True(prenos.PosaljiPazar());

            Assert.Empty(_greske);
            var prodaja = Skladiste.Citaj<Izlaz0>(Skladiste.Primljeno).Where(d => d.Objekat == "T3").OrderBy(d => d.Broj).ToList();
            Assert.Equal(new[] { 631, 632 }, prodaja.Select(d => d.Broj));
            // The received documents are ordered by number and paired with the local ones in the
            // same order (631, 632). This checks header fields and every line.
            foreach (var (poslat, lokalni) in prodaja.Zip(new[] { veliki, mali }, (a, b) => (a, b)))
            {
                Assert.Equal((lokalni.Dokument, lokalni.Iznos, lokalni.Promena), (poslat.Dokument, poslat.Iznos, poslat.Promena));
                Assert.Equal(lokalni.Izlaz.Select(s => (s.RedBroj, s.Sifra, s.Kolicina, s.Cena)), poslat.Izlaz.OrderBy(s => s.RedBroj).Select(s => (s.RedBroj, s.Sifra, s.Kolicina, s.Cena)));
            }
            // Confirms the large document exceeded 16384 bytes zipped, so it went through the
            // parted path and still arrived whole.
            Assert.True(Norvovik.Util.Zip.ZipString(PrenosCentralaEf.ToXml(veliki.Izlaz0Clone())).Length > 16384);
            var zakljucenje = Assert.Single(Skladiste.Citaj<Zakljucenja>(Skladiste.Primljeno).Where(z => z.Objekat == "T3" && z.Datum == Dan));
            Assert.Equal(veliki.Iznos + 4.2m, zakljucenje.Total);
            var racun = Assert.Single(Skladiste.Citaj<KasaFP>(Skladiste.Primljeno).Where(r => r.Objekat == "T3"));
            Assert.Equal(("R634", 1), (racun.Dokument, racun.KasaFPSt.Count));
            using (var c = new SqlConnection(_kon))
            {
                // Sent documents and receipts are marked, so they do not go again.
                Assert.Equal(new[] { "631 5", "632 5", "633 0" }, c.Query<string>("SELECT CONCAT(Broj, ' ', Prenet) FROM Izlaz0 ORDER BY Broj"));
                Assert.Equal(new[] { (634, true), (635, false) }, c.Query<(int, bool)>("SELECT Broj, Poslato FROM KasaFP ORDER BY Broj"));
            }
        }

        [Fact]
        public void SaljeKalkulacijuIPopis()
        {
            var popis = new Popis0 { Broj = 82, Dokument = "POP-82", Objekat = "T5", Datum = Dan, Prenet = 0 };
            // 250 lines; the assert below expects them to arrive as one stocktake with all line
            // numbers in order.
            for (int i = 1; i <= 250; i++)
                popis.Popis1.Add(new Popis1 { Broj = 82, RedBroj = i, Sifra = i, Kolicina = i, KKolicina = i - 1 });
            using (var db = new Kasa2011Entities(_kon))
            {
                db.KalkMP0.Add(new KalkMP0 { Broj = 81, Dokument = "KMP-81", Objekat = "T5", Datum = Dan, Prenet = 0, KalkMp = { new KalkMp { Broj = 81, RedBroj = 1 }, new KalkMp { Broj = 81, RedBroj = 2 } } });
                db.Popis0.Add(popis);
                db.SaveChanges();
            }
            var prenos = Prenos("T5");

            Assert.True(prenos.PosaljiKalkMP());
            Assert.True(prenos.PosaljiPopisMP());
            // Three separate sends: the calculation, the stocktake, and the shop's stocktake as
            // Popis0Dto.
            Assert.True(prenos.PosaljiPopisIzProdavnice());

            Assert.Empty(_greske);
            Assert.Equal(2, Assert.Single(Skladiste.Citaj<KalkMP0>(Skladiste.Primljeno).Where(k => k.Objekat == "T5")).KalkMp.Count);
            Assert.Equal(250, Assert.Single(Skladiste.Citaj<Popis0>(Skladiste.Primljeno).Where(p => p.Objekat == "T5")).Popis1.Count);
            // The stocktake in batches of 100 items comes whole.
            Assert.Equal(popis.Popis1.Select(p => p.RedBroj), Assert.Single(Skladiste.Citaj<Popis0Dto>(Skladiste.Primljeno).Where(p => p.Objekat == "T5")).Stavke.Select(p => p.RedBroj));
            using (var c = new SqlConnection(_kon))
                Assert.Equal((5, 1), c.QuerySingle<(int, int)>("SELECT k.Prenet, p.Prenet FROM KalkMP0 k, Popis0 p"));
        }
    }
}
