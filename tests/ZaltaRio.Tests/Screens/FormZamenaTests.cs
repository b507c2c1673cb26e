/*
 * Builds an exchange block on the exchange form from two articles the constructor inserts. One
 * article is returned by its code and the other taken by its barcode. The block's lines, rates and
 * total are checked after the form closes, and adding an article already on the list is expected
 * to be refused.
 */
using System;
using C1.Win.C1Input;
using Xunit;

namespace ZaltaRio.Tests.Screens
{
    public class FormZamenaTests
    {
        public FormZamenaTests()
        {
            Ekran.Baza();
            Ekran.Sql("DELETE FROM ArtikliFP WHERE Sifra IN (9101, 9102)");
            const string insert = "INSERT INTO ArtikliFP (Sifra, Artikal, NazivArtikla, JM, Tarifa, Cena, Barkod, PLU, Marker, SlobodnaCena, Decimale) " +
                                  "VALUES (@s, @s, @n, 'kom', @t, @c, @b, @s, 0, 0, 0)";
            // Article 9101 has tarifa A and price 1.50; 9102 has tarifa B, price 4.00 and the
            // barcode used below.
            Ekran.Sql(insert, ("@s", 9101), ("@n", "Čaša"), ("@t", "A"), ("@c", 1.50m), ("@b", "8600000091014"));
            Ekran.Sql(insert, ("@s", 9102), ("@n", "Tanjir"), ("@t", "B"), ("@c", 4.00m), ("@b", "8600000091021"));
        }

        /// <summary>S1: two exchange lines, one returned by code and one taken by barcode, and their total.</summary>
        [Fact]
        public void S1_ReturnedAndTakenItemsGiveTheExchangeTotal()
        {
            bool dupliOdbijen = true;
            object total = null;

            var forma = Ekran.Radi(() => new FormZamena(), f => f.Prikaz(15, "Z-15", new DateTime(2026, 12, 1)), f =>
            {
                C1TextBox Tekst(string ime) => Ekran.Polje<C1TextBox>(f, ime);
                C1Button Dugme(string ime) => Ekran.Polje<C1Button>(f, ime);
                Tekst("txtArtikal").Text = "9101";
                Assert.True(Tekst("txtArtikal").ValidateText());
                Tekst("txtVracno").Value = 2m;
                Dugme("btnDodaj").PerformClick();
                // The second click adds no line, since the block ends with two lines.
                Dugme("btnDodaj").PerformClick();

                Tekst("txtArtikal").Text = "8600000091021";
                Assert.True(Tekst("txtArtikal").ValidateText());
                Tekst("txtUzeto").Value = 1m;
                Dugme("btnDodaj").PerformClick();

                Tekst("txtArtikal").Text = "9101";
                // The refusal must show both as failed validation and as a disabled add button.
                dupliOdbijen = !Tekst("txtArtikal").ValidateText() && !Dugme("btnDodaj").Enabled;
                Tekst("txtArtikal").Text = "";
                total = Tekst("txtTotal").Value;
                Dugme("btnZakljuci").PerformClick();
            });

            Assert.Equal(System.Windows.Forms.DialogResult.OK, forma.DialogResult);
            Assert.True(dupliOdbijen, "an item already on the list is taken again");
            // A returned quantity counts as negative: -2 × 1.50 + 1 × 4.00 = 1.00.
            Assert.Equal(1.00m, total);
            Assert.Equal(2, forma.Blok.Stavke.Count);
            Assert.Equal(new[] { -2m, 1m }, new[] { forma.Blok.Stavke[0].Kolicina, forma.Blok.Stavke[1].Kolicina });
            Assert.Equal(new[] { 9101, 9102 }, new[] { forma.Blok.Stavke[0].Sifra, forma.Blok.Stavke[1].Sifra });
            // Tarifa A gives rate 21 and tarifa B gives rate 7.
            Assert.Equal(new[] { 21m, 7m }, new[] { forma.Blok.Stavke[0].Stopa, forma.Blok.Stavke[1].Stopa });
            Assert.Equal(1.00m, forma.Blok.Zbir());
        }
    }
}
