/*
 * Checks receipt and line totals on KasaFp and KasaFpSt, the article data SetArtikliLista copies
 * onto a receipt's lines, and how RedImportCsv splits one semicolon-separated article row and
 * normalises its unit, barcode, tariff and price.
 */
using System.Collections.Generic;
using Xunit;
using ZaltaRio.Data;
using ZaltaRio.Data.Models;

namespace ZaltaRio.Tests.Data
{
    public class ReceiptTotalsTests
    {
        [Fact]
        public void ReceiptTotalTakesTaxOutOfGrossPricesAndDiscounts()
        {
            var racun = new KasaFp();
            var st = new KasaFpSt { Cena = 100, Kolicina = 2, Rabat = 10, Stopa = 21 };
            racun.KasaFpSts.Add(st);
            racun.KasaFpSts.Add(new KasaFpSt { Cena = 2.55m, Kolicina = 3, Stopa = 7 });

            // The line's gross is 100 × 2 = 200, and 10 % of that is the 20 discount, leaving 180.
            // The tax is taken out of that gross-priced 180 at 21 %: 180 × 21 / 121 = 31.23967,
            // expected as 31.2397.
            Assert.Equal(180.0000m, st.Iznos);
            Assert.Equal(31.2397m, st.IznosPoreza);
            Assert.Equal(200m, st.IznosBruto);
            Assert.Equal(20.0000m, st.IznosPopust);
            // 180 plus the second line's 2.55 × 3 = 7.65 gives 187.65. Only the first line has a
            // discount, so the receipt's discount is 20.
            Assert.Equal(187.65m, racun.GetZbir());
            Assert.Equal(20m, racun.UkupnoPopust);
        }

        /// <summary>The articles the cash button gives a receipt's lines: a line whose article is gone stops none after it.</summary>
        [Fact]
        public void ArticlesReachTheLinesAfterOneWhoseArticleIsGone()
        {
            var racun = new KasaFp();
            racun.KasaFpSts.Add(new KasaFpSt { Sifra = 1 });
            racun.KasaFpSts.Add(new KasaFpSt { Sifra = 2 });

            // Only article 2 is given, so the first line finds no article.
            racun.SetArtikliLista(new List<ArtikliFp> { new ArtikliFp { Sifra = 2, NazivArtikla = "Hleb", Plu = 20 } });

            // The lines are copied into a list so the second one can be taken by position.
            var st = new List<KasaFpSt>(racun.KasaFpSts)[1];
            Assert.Equal(("Hleb", 20), (st.NazivArtikla, st.Plu));
        }

        [Fact]
        public void CsvArticleRowIsNormalised()
        {
            // The fields come in this order: article, name, price, unit, barcode, tariff, register
            // name. The unit "komad" is expected as "kom", the barcode without its leading zeros,
            // and tariff "7" as "P2" with letter "B".
            var red = new RedImportCsv("123;Hleb beli;1.20;komad;0000012345678;7;HLEB");
            Assert.Equal("123", red.Artikal);
            Assert.Equal(1.20m, red.Cena);
            Assert.Equal("kom", red.Jm);
            Assert.Equal("12345678", red.Barkod);
            Assert.Equal("P2", red.Tarifa);
            Assert.Equal("B", red.TarifaA);
            Assert.Equal("HLEB", red.NazivKasa);
        }

        [Theory]
        [InlineData("2801234000125", "2801234")]
        [InlineData("0000000001234", null)]
        [InlineData("00000123", "123")]
        public void CsvWeighedAndZeroBarcodes(string barkod, string ocekivano)
        {
            // The price "1,5", written with a comma, is expected to read as 0, and the tariff "X"
            // as "P1".
            var red = new RedImportCsv("1;A;1,5;;" + barkod + ";X;A");
            Assert.Equal(ocekivano, red.Barkod);
            Assert.Equal(0m, red.Cena);
            Assert.Equal("P1", red.Tarifa);
        }
    }
}
