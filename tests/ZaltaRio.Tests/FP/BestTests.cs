/*
 * Drives KasaBest through its own calls and through whole receipt blocks, against an HCP stub that
 * answers from files under the working folder. The device's day carries over from test to test.
 * Each test therefore reads the day's figures or the shop's money file (PareUDanu) first and
 * checks only the change afterwards. Blok supplies the same two-line receipt to several tests.
 */
using System;
using System.IO;
using Xunit;
using ZaltaRio.FP;
using ZaltaRio.FP.Best;

namespace ZaltaRio.Tests.FP
{
    /// <summary>
    /// F5: KasaBest against the HCP program stand-in (stubs/Hcp), which answers the files in c:\HCP\
    /// of the working folder. The device keeps its day between tests, so each test compares before and after.
    /// </summary>
    [Collection("FiscalPrinter")]
    public class BestTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these static options are reset before
        /// every test. The FiscalPrinter collection keeps these tests from running in parallel with
        /// other classes that share the same static Opcije.
        /// </summary>
        public BestTests()
        {
            Opcije.TipFp = Opcije.TipFpEnum.Best;
            Opcije.OffLineMod = false;
            Opcije.OtvoriArtikalKodUnosaStavkeBest = false;
            // The journal read and delete timeouts are cut to 1 so that waits on the stub's answer
            // files stay short.
            Opcije.BestJurnalReadTimeOut = 1;
            Opcije.BestJurnalDeleteTimeOut = 1;
        }

        /// <summary>
        /// Worked total for the two lines: 2 × 12.50 = 25.00 at rate A, and 1.5 × 5 = 7.50 less 10
        /// = 6.75 at rate B, giving 31.75. The tests below check exactly these amounts.
        /// </summary>
        internal static KasaBlokFP Blok(IKasa kasa, decimal gotovina)
        {
            var blok = new KasaBlokFP { Kasa1 = kasa, Gotovina = gotovina, UkupnoPlaceno = (double)gotovina };
            blok.Stavke.Add(new StavkaFP(1, 1, 9101, 2m, 12.50m, 0m, "A", "Hleb bijeli", 9101, 21m, false, "kom"));
            blok.Stavke.Add(new StavkaFP(1, 2, 9102, 1.5m, 5m, 10m, "B", "Mlijeko", 9102, 7m, false, "l"));
            // Zbir runs only after both lines are in, so the block's totals cover both of them.
            blok.Zbir();
            return blok;
        }

        [Fact]
        public void Receipt_goes_to_the_device_as_one_file_and_counts_in_its_day()
        {
            var kasa = new KasaBest();
            // The day's figures are taken before printing, because earlier tests have already
            // added to them.
            var prije = kasa.InfoOZakljucenju();
            double kes = PareUDanu.FromXml().Kes;
            var blok = Blok(kasa, 50m);
            bool? greska = null;
            // Stays null unless the block raises ZavrsenRacun, so Assert.False also fails when the
            // event never comes.
            blok.ZavrsenRacun += (s, e) => greska = e;

            blok.Stampa();

            var poslije = kasa.InfoOZakljucenju();
            Assert.False(greska);
            Assert.Equal(31.75, blok.Total, 2);
            Assert.Equal(31.75m, blok.Gotovina);
            // After printing, the block's cash is cut to the total (31.75), yet the money file
            // grows by the full 50 tendered. The assert at the end checks that.
            Assert.Equal(31.75, poslije.Gotovina - prije.Gotovina, 2);
            Assert.Equal(25.00, poslije.Porez.TaxA - prije.Porez.TaxA, 2);
            Assert.Equal(6.75, poslije.Porez.TaxB - prije.Porez.TaxB, 2);
            Assert.Equal(prije.Closure, poslije.Closure);
            Assert.Equal(kes + 50, PareUDanu.FromXml().Kes, 2);
        }

        [Fact]
        public void Receipt_the_device_refuses_is_reported_and_not_counted()
        {
            var kasa = new KasaBest();
            var prije = kasa.InfoOZakljucenju();
            // 10 of cash against a total of 31.75. Closing is expected to return false and leave
            // the day's total unchanged.
            var blok = Blok(kasa, 10m);

            Assert.False(kasa.ZatvoriRacunSaPlacanjem(blok.Total, blok));
            Assert.Equal(prije.Total, kasa.InfoOZakljucenju().Total, 2);
        }

        [Fact]
        public void X_report_leaves_the_day_open_and_Z_report_closes_it()
        {
            var kasa = new KasaBest();
            Blok(kasa, 40m).Stampa();
            var dan = kasa.InfoOZakljucenju();
            Assert.True(dan.Total > 0);

            // The X report must return 0 and leave the day's total as it was. Only the Z report
            // below resets the day.
            Assert.Equal(0, kasa.X_Izvjestaj("2"));
            Assert.Equal(dan.Total, kasa.InfoOZakljucenju().Total, 2);
            var pare = PareUDanu.FromXml();
            // The stored closure number is set to 41 so the Z report's effect can be checked: it
            // must become 42 and the stored cash must drop to 0.
            pare.Zakljucenje = "41";
            pare.ToXml();

            var z = kasa.Z_Izvjestaj();
            Assert.Equal(dan.Closure, z.Closure);
            Assert.Equal(dan.Total, z.Total, 2);
            Assert.Equal(dan.Gotovina, z.Gotovina, 2);
            var novi = kasa.InfoOZakljucenju();
            // The device's closure number moves on by one and the new day starts with zero total
            // and cash.
            Assert.Equal(int.Parse(dan.Closure) + 1, int.Parse(novi.Closure));
            Assert.Equal(0, novi.Total);
            Assert.Equal(0, novi.Gotovina);
            Assert.Equal("42", PareUDanu.FromXml().Zakljucenje);
            Assert.Equal(0, PareUDanu.FromXml().Kes);
        }

        [Fact]
        public void Cash_in_and_out_pass_through_the_device_which_refuses_more_than_it_holds()
        {
            var kasa = new KasaBest();
            decimal polog = PareUDanu.FromXml().Depozit;

            var ulaz = kasa.UnosGotovine(100);
            Assert.Equal((double)polog + 100, ulaz.CashIn, 2);
            Assert.Equal(polog + 100, PareUDanu.FromXml().Depozit);

            // 100 in, then 30 out, leaves the deposit at polog + 70. An amount above what the
            // drawer holds gives 0 out.
            Assert.Equal(30, kasa.IznosGotovine(30).Izlaz, 2);
            Assert.Equal(polog + 70, PareUDanu.FromXml().Depozit);
            Assert.Equal(0, kasa.IznosGotovine(1000000).Izlaz);
        }

        [Fact]
        public void Articles_uploaded_are_read_back_from_the_device()
        {
            var kasa = new KasaBest();
            var artikli = new[]
            {
                new Artikal { Sifra = 9201, Naziv = "Sok od jabuke", Stopa = "B", Cena = 1.80, Zaliha = 12, JM = "kom" },
                new Artikal { Sifra = 9202, Naziv = "Kafa", Stopa = "A", Cena = 0, Zaliha = 5, JM = "kom" },
                new Artikal { Sifra = 9203, Naziv = "Kesa", Stopa = "A", Cena = 0.10, Zaliha = 0, JM = "kom" },
            };
            // Only two of the three articles are counted. Code 9202, priced 0, is later absent on
            // the device while 9203, with zero stock, is present.
            Assert.Equal(2, kasa.ArtikalDefin(artikli));

            // Both the cached article list and the last answer file are cleared, so the lookups
            // below depend on a fresh answer from the device.
            ArtikliXml.Reset();
            File.Delete(KasaBest.FROMFP + "articles.xml");
            var a = kasa.OArtiklu("9201");

            Assert.Equal("Sok od jabuke", a.Naziv.TrimEnd());
            Assert.Equal(1.80, a.Cena, 2);
            Assert.Equal("B", a.Stopa);
            Assert.Null(kasa.OArtiklu("9202"));
            Assert.Equal(0.10, kasa.OArtiklu("9203").Cena, 2);
        }

        [Fact]
        public void Tax_rates_and_device_state_come_from_the_device()
        {
            var kasa = new KasaBest();
            // Removing the tax-rate answer file first means TrenPorez's rates come from a new
            // device answer.
            File.Delete(KasaBest.FROMFP + "vats.xml");
            var stope = kasa.TrenPorez();
            Assert.Equal(21, stope.TaxA, 2);
            Assert.Equal(7, stope.TaxB, 2);
            Assert.Equal(0, stope.TaxC, 2);

            Assert.True(kasa.SpremiPort());
            Assert.True(kasa.IsOnLine());
            Assert.False(string.IsNullOrEmpty(kasa.PIBUzmi()));
            Assert.False(string.IsNullOrEmpty(kasa.FP_SerijskiBroj));
            Assert.InRange(kasa.ZahtjevZaSatom(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            // GetZakljucenje gives the last closure, while InfoOZakljucenju reports the next one,
            // hence z + 1.
            short z = kasa.GetZakljucenje();
            Assert.Equal(z + 1, int.Parse(kasa.InfoOZakljucenju().Closure));
        }
    }
}
