/*
 * Checks that back-office documents become register receipts. SQL inserts a retail or wholesale
 * document, PreuzmiDokument copies it into KasaFP rows, and the helpers read those rows back by
 * external number to compare the header and the lines. The third test builds a delivery block in
 * memory and hands it to DodajRacun, then checks the saved receipt, its cash and the fiscal text.
 * Each test first deletes the receipts under its own external number, so reruns start from the
 * same rows.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using Xunit;
using ZaltaRio.Data;
using ZaltaRio.DataAccess;
using ZaltaRio.FP;

namespace ZaltaRio.Tests.Register
{
    /// <summary>S6: documents to register receipts, called as the back office calls PreuzmiDokument.</summary>
    public class PreuzmiDokumentTests
    {
        private static void Sql(string sql, int broj)
        {
            using (var con = new SqlConnection(OpcijeLok.Konekcija))
            using (var cmd = new SqlCommand(sql, con))
            {
                con.Open();
                cmd.Parameters.AddWithValue("@b", broj);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Uses a new KasaUow on each call and loads the lines with the receipts. Ordering by Broj
        /// puts the receipt made first at index 0, which the repeated-take checks rely on.
        /// </summary>
        private static List<KasaFp> Racuni(int externiBroj) =>
            new KasaUow().KasaFps.Include(k => k.KasaFpSts).Where(k => k.ExterniBroj == externiBroj).OrderBy(k => k.Broj).ToList();

        /// <summary>
        /// Single throws when no receipt or more than one carries the number, so this also asserts
        /// there is exactly one.
        /// </summary>
        private static KasaFp Racun(int externiBroj) => Racuni(externiBroj).Single();

        /// <summary>
        /// Lines come back in RedBroj order as (code, quantity, price); .Value throws if a line has
        /// no quantity or price.
        /// </summary>
        private static (int, decimal, decimal)[] Stavke(KasaFp racun) =>
            racun.KasaFpSts.OrderBy(s => s.RedBroj).Select(s => (s.Sifra, s.Kolicina.Value, s.Cena.Value)).ToArray();

        [Fact]
        public void S6_RetailDocumentBecomesAReceipt()
        {
            Kasir.Artikli();
            // The old receipts and the document are removed, then the document is inserted again
            // with three lines; the last line's code is in neither article table.
            Sql("DELETE FROM KasaFP WHERE ExterniBroj = @b; DELETE FROM Izlaz0 WHERE Broj = @b; " +
                "INSERT INTO Izlaz0 (Broj, Dokument, Datum, Partner, Placanje, Objekat, Promena, Placeno, Knjizeno, ok) VALUES (@b, 'MP-1', GETDATE(), '0001', 1, '1', 212, 0, 0, 0); " +
                "INSERT INTO Izlaz (Broj, RedBroj, Sifra, Kolicina, Cena, Rabat, Stopa, Knjizeno, Porez) VALUES (@b, 1, 9001, 2, 2.50, 0, 21, 0, 1), (@b, 2, 9002, 1, 1.25, 10, 21, 0, 1), (@b, 3, 5199, 1, 4.00, 0, 21, 0, 1)", 770001);

            Assert.True(new PreuzmiDokument().RacunMP(770001));

            KasaFp racun = Racun(770001);
            // 5199 is in neither ArtikliFP nor Artikli: the line goes to code 1, the rate-A fallback.
            Assert.Equal(new[] { (9001, 2m, 2.50m), (9002, 1m, 1.25m), (1, 1m, 4.00m) }, Stavke(racun));
            // The discount is kept in Rabat, and the price stays 1.25 rather than being reduced.
            Assert.Equal(10m, racun.KasaFpSts.Single(s => s.Sifra == 9002).Rabat);
            // Objekat '1' becomes the register and Promena is carried over. Payment 1 comes out as
            // 2, partner '0001' as '0000', and the description is built from the document's name.
            Assert.Equal(("1", 212, 2, "0000", "Po otpremnici broj:MP-1"), (racun.Kasa, racun.Promena, racun.Placanje, racun.Partner, racun.Opis));

            // Taken again, the document starts a second receipt and leaves the first one's lines as they are.
            Assert.True(new PreuzmiDokument().RacunMP(770001));
            var racuni = Racuni(770001);
            Assert.Equal(2, racuni.Count);
            Assert.All(racuni, r => Assert.Equal(Stavke(racun), Stavke(r)));
        }

        [Fact]
        public void S6_WholesaleDocumentBecomesAReceiptOnce()
        {
            Kasir.Artikli();
            Sql("DELETE FROM KasaFP WHERE ExterniBroj = @b; DELETE FROM Racun0 WHERE Broj = @b; " +
                "INSERT INTO Racun0 (Broj, Dokument, Datum, Partner, Placanje, Objekat, Promena) VALUES (@b, 'VP-770002', GETDATE(), '0001', 1, '1', 212); " +
                "INSERT INTO Racun (Broj, RedBroj, Sifra, Kolicina, Cena, Rabat, Stopa) VALUES (@b, 1, 9001, 1, 100, 0, 21), (@b, 2, 9002, 2, 10, 5, 21)", 770002);

            // The wholesale document is looked up by its name, with 0 as the number.
            Assert.True(new PreuzmiDokument().RacunVP(0, "VP-770002"));

            KasaFp racun = Racun(770002);
            // Wholesale prices arrive with the 21% rate added: 100 becomes 121.00 and 10 becomes
            // 12.10. The 5 discount on the second line does not change its price.
            Assert.Equal(new[] { (9001, 1m, 121.00m), (9002, 2m, 12.10m) }, Stavke(racun));
            Assert.True(racun.Ok);
            using (var con = new SqlConnection(OpcijeLok.Konekcija))
            {
                con.Open();
                string tekst = (string)new SqlCommand("SELECT TekstPre FROM Racun0 WHERE Broj = 770002", con).ExecuteScalar();
                // Only the start is compared, so the format of the amount that follows does not
                // matter.
                Assert.StartsWith($"POSLATO NA KASU, kasa blok: {racun.Broj} iznos: ", tekst);
            }
            // Once the document has been sent, taking it again by its number is expected to return
            // false.
            Assert.False(new PreuzmiDokument().RacunVP(770002));
        }

        [Fact]
        public void S6_DeliveryBlockIsPaidInCashAndPrinted()
        {
            Kasir.Artikli();
            Sql("DELETE FROM KasaFP WHERE ExterniBroj = @b", 770003);
            var blok = new KasaBlokFP(0, "OT-770003", "0000", 212, 2, "", 0, 0, 0, false) { Objekat = "1", ExterniBroj = 770003 };
            blok.Stavke.Add(new StavkaFP { Sifra = 9001, Kolicina = 1, Cena = 2.50m, Tarifa = "A", Stopa = 21 });
            blok.Stavke.Add(new StavkaFP { Sifra = 9002, Kolicina = 2, Cena = 1.25m, Tarifa = "A", Stopa = 21 });
            var preuzmi = new PreuzmiDokument();
            Kasir.Printer();

            int broj = preuzmi.DodajRacun(blok);

            KasaFp racun = Racun(770003);
            Assert.Equal((broj, "1"), (racun.Broj, racun.Kasa));
            Assert.Equal(new[] { (9001, 1m, 2.50m), (9002, 2m, 1.25m) }, Stavke(racun));
            Assert.True(racun.PoslatNaFp);
            // Cash is the sum of quantity times price: 1 × 2.50 + 2 × 1.25 = 5.00.
            Assert.Equal(5.00m, racun.Gotovina);
            string fiskalni = Kasir.ZadnjiFiskalni();
            Assert.Contains("Test artikal B x 2.000 1.25       2.50 A", fiskalni);
            Assert.Contains("GOTOVINA 5.00", fiskalni);

            // A second block under the same external number is a receipt of its own, printed and marked sent.
            var blok2 = new KasaBlokFP(0, "OT-770003B", "0000", 212, 2, "", 0, 0, 0, false) { Objekat = "1", ExterniBroj = 770003 };
            blok2.Stavke.Add(new StavkaFP { Sifra = 9001, Kolicina = 3, Cena = 2.50m, Tarifa = "A", Stopa = 21 });
            int broj2 = preuzmi.DodajRacun(blok2);

            var racuni = Racuni(770003);
            Assert.Equal(new[] { broj, broj2 }, racuni.Select(r => r.Broj));
            Assert.Equal(new[] { (9001, 3m, 2.50m) }, Stavke(racuni[1]));
            Assert.Equal((true, 7.50m), (racuni[1].PoslatNaFp, racuni[1].Gotovina));
            // The first receipt's cash stays 5.00 after the second block (3 × 2.50 = 7.50) is
            // added.
            Assert.Equal(5.00m, racuni[0].Gotovina);
            Assert.Contains("GOTOVINA 7.50", Kasir.ZadnjiFiskalni());
        }
    }
}
