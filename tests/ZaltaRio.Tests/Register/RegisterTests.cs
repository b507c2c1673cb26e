using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZaltaRio.DataAccess;

namespace ZaltaRio.Tests.Register
{
    /// <summary>The register's jobs R1–R5, worked on the screen the program starts.</summary>
    public class RegisterTests
    {
        [Fact]
        public void R1_OpensWithArticlesAndAnEmptyReceipt()
        {
            Kasir.NaKasi(k =>
            {
                // NaKasi has already run Artikli, so the count includes 9001 and 9002; that is why
                // it must be at least 2.
                int artikala = new KasaUow().ArtikliFps.Count();
                Assert.Equal(artikala, k.Kontrola<DataGridView>("grdArtikli").Rows.Count);
                Assert.True(artikala >= 2);
                Assert.Equal(0, k.Stavke.Rows.Count);
                Assert.Equal("0.00", k.Tekst("lblTotal"));
                // An empty receipt cannot be paid, so the cash button starts disabled.
                Assert.False(k.Kontrola<Button>("cmdGotovina").Enabled);
            });
        }

        [Fact]
        public void R2_SellsByCodeAndRefusesUnknownCodeAndZeroQuantity()
        {
            Kasir.NaKasi(k =>
            {
                k.Prodaj("9001");
                k.Prodaj("9002", "2");
                // 1 × 2.50 + 2 × 1.25 = 5.00, with one receipt line per code.
                Assert.Equal("5.00", k.Tekst("lblTotal"));
                Assert.Equal(2, k.Stavke.Rows.Count);
                var uBazi = Kasir.UBazi(k.Racun.Broj);
                Assert.Equal(new[] { (9001, 1m, 2.50m), (9002, 2m, 1.25m) }, uBazi.Select(s => (s.Sifra, s.Kolicina.Value, s.Cena.Value)));
                Assert.True(k.Kontrola<Button>("cmdGotovina").Enabled);

                // The tests never insert 99999, so the name label reports it as unknown.
                k.Prodaj("99999");
                Assert.Contains("Nepostojeći artikal", k.Tekst("lblNaziv"));
                // A zero quantity is refused with a message box, and the quantity box goes back to
                // 1. No line is added, so the database still holds 2 lines and the total stays
                // 5.00.
                k.Prodaj("9001", "0");
                Assert.Contains(k.Poruke, p => p.Contains("Količina ne može biti 0"));
                Assert.Equal("1", k.Tekst("KolicinaTextBox"));
                Assert.Equal(2, Kasir.UBazi(k.Racun.Broj).Count);
                Assert.Equal("5.00", k.Tekst("lblTotal"));
            });
        }

        [Fact]
        public void R3_RaisesAndLowersTheQuantityOfTheCurrentLine()
        {
            Kasir.NaKasi(k =>
            {
                k.Prodaj("9001", "2");
                // The key is sent to the form itself, through its key preview. It acts on the
                // current line: 2 becomes 3, and 3 × 2.50 = 7.50.
                k.Taster(k.Forma, Keys.Add);
                Assert.Equal(3m, Kasir.UBazi(k.Racun.Broj).Single().Kolicina);
                Assert.Equal("7.50", k.Tekst("lblTotal"));
                // Three presses from 3 give 2, then 1, then 1 again; the quantity does not go
                // below 1.
                k.Taster(k.Forma, Keys.Subtract);
                k.Taster(k.Forma, Keys.Subtract);
                k.Taster(k.Forma, Keys.Subtract);
                Assert.Equal(1m, Kasir.UBazi(k.Racun.Broj).Single().Kolicina);
                Assert.Equal("2.50", k.Tekst("lblTotal"));

                // On a copy receipt a press lowers the quantity once.
                k.Racun.InvoiceFiskType = Fiskalizacija.Models.InvoiceFiskType.Kopija;
                // The line starts at 1. Add, add, subtract ends at 2, and two more subtracts stop
                // at 1.
                k.Taster(k.Forma, Keys.Add);
                k.Taster(k.Forma, Keys.Add);
                k.Taster(k.Forma, Keys.Subtract);
                Assert.Equal(2m, Kasir.UBazi(k.Racun.Broj).Single().Kolicina);
                k.Taster(k.Forma, Keys.Subtract);
                k.Taster(k.Forma, Keys.Subtract);
                Assert.Equal(1m, Kasir.UBazi(k.Racun.Broj).Single().Kolicina);
            });
        }

        [Fact]
        public void R4_VoidsTheSelectedLineWithANegativeLine()
        {
            Kasir.NaKasi(k =>
            {
                k.Prodaj("9001");
                k.Prodaj("9002", "2");
                // The first row, the 9001 line, is the one to void.
                k.Stavke.CurrentCell = k.Stavke[0, 0];
                k.Klik("cmdStornoStavke");
                Assert.Contains(k.Poruke, p => p.Contains("Potvrdite Storno Stavke"));
                var uBazi = Kasir.UBazi(k.Racun.Broj);
                // The voided line is kept and marked Storno, and a line with −1 is appended, also
                // marked. Only 2 × 1.25 = 2.50 remains.
                Assert.Equal(new[] { (9001, 1m, true), (9002, 2m, false), (9001, -1m, true) }, uBazi.Select(s => (s.Sifra, s.Kolicina.Value, s.Storno.Value)));
                Assert.Equal("2.50", k.Tekst("lblTotal"));
            });
        }

        [Fact]
        public void R5_VoidsTheWholeReceipt()
        {
            Kasir.NaKasi(k =>
            {
                k.Prodaj("9001");
                k.Prodaj("9002");
                int broj = k.Racun.Broj;
                k.Klik("cmdStorno");
                Assert.Contains(k.Poruke, p => p.Contains("Poništavanje Kompletnog Računa"));
                // A whole-receipt void deletes the header as well as its lines.
                Assert.False(new KasaUow().KasaFps.Any(r => r.Broj == broj));
                Assert.Empty(Kasir.UBazi(broj));
                Assert.Equal(0, k.Stavke.Rows.Count);
                Assert.Equal("0.00", k.Tekst("lblTotal"));

                // With a document number filter no new receipt is opened after a void: a scan is refused, and taken once the filter is gone.
                k.Forma.BrojFilter = 1;
                k.Prodaj("9001");
                k.Klik("cmdStorno");
                k.Prodaj("9001");
                // Two refusals are counted while the filter is set, and no receipt exists
                // afterwards.
                Assert.Equal(2, k.Poruke.Count(p => p.Contains("Nije dozvoljeno otvaranje novog računa")));
                Assert.Null(k.Racun);
                k.Forma.BrojFilter = 0;
                k.Prodaj("9001");
                Assert.Equal(1, k.Stavke.Rows.Count);
            });
        }

        [Fact]
        public void R6_CashPaymentPrintsTheReceiptAndMarksItSent()
        {
            Kasir.NaKasi(k =>
            {
                k.Prodaj("9001", "2");
                k.Prodaj("9002");
                int broj = k.Racun.Broj;
                // Cash pays the full total: 2 × 2.50 + 1.25 = 6.25.
                k.Klik("cmdGotovina");
                var racun = new KasaUow().KasaFps.Single(r => r.Broj == broj);
                Assert.True(racun.PoslatNaFp);
                Assert.Equal(6.25m, racun.Gotovina);
                Assert.Equal((int)PlacanjeKasa.Gotovina, racun.Placanje);
                string fiskalni = Kasir.ZadnjiFiskalni();
                Assert.Contains("Test artikal A x 2.000 2.50       5.00 A", fiskalni);
                Assert.Contains("Test artikal B x 1 1.25       1.25 A", fiskalni);
                Assert.Contains("GOTOVINA 6.25", fiskalni);
                // After payment the screen is ready for a new, empty receipt.
                Assert.Equal(0, k.Stavke.Rows.Count);
                Assert.Equal("0.00", k.Tekst("lblTotal"));
            }, printer: true);
        }
    }
}
