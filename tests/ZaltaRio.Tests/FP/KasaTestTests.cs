/*
 * Drives the offline KasaTest driver through receipts, X and Z reports, cash in and out, article
 * definitions and tax rates. It checks each result against the day totals that PareUDanu reads
 * back from XML after the call. xUnit builds a new instance for every test, so the constructor
 * first sets the static Opcije settings to test and offline mode. It then clears the cached
 * article list and its file. The collection attribute puts the class with the other printer
 * classes, so it never runs alongside them over the same static settings.
 */
using System.IO;
using System.Linq;
using Xunit;
using ZaltaRio.FP;
using ZaltaRio.FP.Best;

namespace ZaltaRio.Tests.FP
{
    /// <summary>
    /// F6: KasaTest, the driver with no device (offline mode, so nothing asks the device for files either):
    /// the same calls as F5, answered the way its code answers them.
    /// </summary>
    [Collection("FiscalPrinter")]
    public class KasaTestTests
    {
        public KasaTestTests()
        {
            Opcije.TipFp = Opcije.TipFpEnum.Test;
            Opcije.OffLineMod = true;
            Opcije.OtvoriArtikalKodUnosaStavkeBest = false;
            // Clearing both the in-memory list and articles.xml gives every test an empty article
            // store, which the count of 2 in Articles_are_kept_in_memory_without_a_device depends
            // on.
            ArtikliXml.Reset();
            File.Delete(KasaTest.FROMFP + "articles.xml");
        }

        [Fact]
        public void Receipt_is_accepted_and_counted_in_the_local_day()
        {
            var kasa = new KasaTest();
            // The day state is read before the sale, so the checks below compare differences and
            // do not depend on receipts left by earlier tests.
            var prije = PareUDanu.FromXml();
            int broj = prije.Broj;
            var blok = BestTests.Blok(kasa, 40m);

            // The asserts after this close expect one more receipt in the day count and 40 more
            // cash.
            Assert.True(kasa.ZatvoriRacunSaPlacanjem(blok.Total, blok));

            var pare = PareUDanu.FromXml();
            Assert.Equal(broj + 1, pare.Broj);
            Assert.Equal(prije.Kes + 40, pare.Kes, 2);
            // A second KasaTest instance reports the next receipt number stored in the day file as
            // its last document, so the number is shared through the file and not the instance.
            Assert.Equal(pare.BrojSledecegRacuna, new KasaTest().ZadnjiDokument());

            // The same article at 1.10 and 1.20 would be merged into another amount (5.50 for 5.80): refused, not counted.
            var dupli = new KasaBlokFP { Kasa1 = kasa, Gotovina = 6m, UkupnoPlaceno = 6 };
            dupli.Stavke.Add(new StavkaFP(1, 1, 9101, 2m, 1.10m, 0m, "G", "Hleb bijeli", 9101, 0m, false, "kom"));
            dupli.Stavke.Add(new StavkaFP(1, 2, 9101, 3m, 1.20m, 0m, "G", "Hleb bijeli", 9101, 0m, false, "kom"));
            dupli.Stavke.Add(new StavkaFP(1, 3, 9103, 1m, 0.40m, 0m, "H", "Kesa", 9103, 0m, false, "kom"));
            dupli.Zbir();
            var grupe = dupli.MedjuZbir().Porez;
            // Group G holds the lines as entered, 2 × 1.10 + 3 × 1.20 = 2.20 + 3.60 = 5.80, and
            // group H holds the bag's 0.40.
            Assert.Equal((5.80, 0.40), (grupe.TaxG, grupe.TaxH));
            // Closing is refused, and the receipt count stays at broj + 1, as the next line
            // checks.
            Assert.False(kasa.ZatvoriRacunSaPlacanjem(dupli.Total, dupli));
            Assert.Equal(broj + 1, PareUDanu.FromXml().Broj);

            // A voided line ahead of two lines of the same article: the lines sold are merged into one, the void is dropped.
            var storno = new KasaBlokFP { Kasa1 = kasa, Gotovina = 6m, UkupnoPlaceno = 5.5 };
            storno.Stavke.Add(new StavkaFP(1, 1, 9101, 1m, 1.10m, 0m, "G", "Hleb bijeli", 9101, 0m, true, "kom"));
            storno.Stavke.Add(new StavkaFP(1, 2, 9101, -1m, 1.10m, 0m, "G", "Hleb bijeli", 9101, 0m, true, "kom"));
            storno.Stavke.Add(new StavkaFP(1, 3, 9101, 2m, 1.10m, 0m, "G", "Hleb bijeli", 9101, 0m, false, "kom"));
            storno.Stavke.Add(new StavkaFP(1, 4, 9101, 3m, 1.10m, 0m, "G", "Hleb bijeli", 9101, 0m, false, "kom"));
            storno.Zbir();
            // All four lines have the same article and price, so merging keeps the amount. The +1
            // and −1 voided pair cancels, and 2 + 3 = 5 units at 1.10 give 5.50, which matches
            // UkupnoPlaceno.
            Assert.True(kasa.ZatvoriRacunSaPlacanjem(storno.Total, storno));
            Assert.Equal((false, 5m), (storno.Stavke.Single().Storno, storno.Stavke.Single().Kolicina));
        }

        [Fact]
        public void X_report_succeeds_and_Z_report_is_empty_and_starts_a_new_local_day()
        {
            var kasa = new KasaTest();
            string poruka = null;
            kasa.Poruka += p => poruka = p;

            var pare = PareUDanu.FromXml();
            // Closure 41 is stored first, so the Z report can be seen to move it on to 42 while it
            // resets the local day.
            pare.Zakljucenje = "41";
            pare.ToXml();

            Assert.Equal(0, kasa.X_Izvjestaj("2"));
            var z = kasa.Z_Izvjestaj();

            // With no device the Z report has no closure and a total of 0. The driver reports the
            // missing daily report through the Poruka event hooked above.
            Assert.Null(z.Closure);
            Assert.Equal(0, z.Total);
            Assert.Equal("Ne postoji dnevni izveštaj", poruka);
            // The new local day restarts receipt numbering at 0000 and cash at 0.
            Assert.Equal("0000", PareUDanu.FromXml().BrojSledecegRacuna);
            Assert.Equal("42", PareUDanu.FromXml().Zakljucenje);
            Assert.Equal(0, PareUDanu.FromXml().Kes);
        }

        [Fact]
        public void Cash_in_adds_to_the_local_deposit_and_cash_out_takes_from_it()
        {
            var kasa = new KasaTest();
            decimal polog = PareUDanu.FromXml().Depozit;

            // CashIn is the deposit after the addition, so a starting deposit d gives d + 50.
            // Taking out 20 then leaves d + 30 in the day file.
            Assert.Equal((double)polog + 50, kasa.UnosGotovine(50).CashIn, 2);
            Assert.Equal(20, kasa.IznosGotovine(20).Izlaz, 2);
            Assert.Equal(polog + 30, PareUDanu.FromXml().Depozit);
        }

        [Fact]
        public void Articles_are_kept_in_memory_without_a_device()
        {
            var kasa = new KasaTest();
            var artikli = new[]
            {
                new Artikal { Sifra = 9301, Naziv = "Voda", Stopa = "A", Cena = 0.90, Zaliha = 24, JM = "kom" },
                new Artikal { Sifra = 9302, Naziv = "Kesa", Stopa = "A", Cena = 0.10, Zaliha = 0, JM = "kom" },
            };

            // ArtikalDefin returns 2 for the two articles, counting the one with no stock.
            Assert.Equal(2, kasa.ArtikalDefin(artikli));
            Assert.Equal(0.90, kasa.OArtiklu("9301").Cena, 2);
            Assert.Equal(2, kasa.ArtikliBrojDefinisanih().BrojArt);
        }

        [Fact]
        public void Tax_rates_fall_back_and_status_is_always_ready()
        {
            var kasa = new KasaTest();
            // Without vats.xml, TrenPorez falls back to the rates asserted next: 21 for A and 7
            // for B.
            File.Delete(KasaTest.FROMFP + "vats.xml");

            var stope = kasa.TrenPorez();
            Assert.Equal(21, stope.TaxA, 2);
            Assert.Equal(7, stope.TaxB, 2);
            Assert.True(kasa.SpremiPort());
            // There is no device, so no port is open, yet SpremiPort succeeds and the status
            // reports fiscal mode.
            Assert.False(kasa.IsOpen());
            Assert.True(kasa.StatusFP.StampacJeUFiskalnomRadu);
        }
    }
}
