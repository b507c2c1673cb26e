/*
 * Runs the Kasa driver as an FP550 over the serial port named in FP_PORT. It covers receipts,
 * voids, X, Z and periodic reports, journal reading, cash movements, articles, tax rates, the
 * clock, and the handling of silent, NAK and syntax-error replies. The constructor sets the
 * culture and static Opcije settings and opens the port. It voids any receipt still open and
 * defines article 1 (Hleb, 1.50, group A) and article 2 (Mleko, 2.00, group B), which the receipts
 * here sell. Faults are set by writing a word into a .ctl file beside the port name. Driver errors
 * are gathered from the KasaProgress event into greske.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using ZaltaRio.FP;
using ZaltaRio.FP.FP1000;

namespace ZaltaRio.Tests.FP
{
    /// <summary>
    /// The printer jobs of Kasa and KasaBlokFP against the fiscal printer stand-in (stubs/FiscalPrinter), whose
    /// port run.sh passes in FP_PORT. Every class that drives the printer belongs to this collection.
    /// </summary>
    [CollectionDefinition("FiscalPrinter", DisableParallelization = true)]
    public class FiscalPrinterCollection { }

    [Collection("FiscalPrinter")]
    public class KasaTests : IDisposable
    {
        private readonly Kasa kasa;
        private readonly List<FPError> greske = new List<FPError>();

        public KasaTests()
        {
            // The register runs in Montenegro; the driver writes and reads the printer's clock in that culture,
            // whose time separator is ':' on Windows ('.' in Mono's data).
            var kultura = new CultureInfo("sr-Latn-ME");
            kultura.DateTimeFormat.TimeSeparator = ":";
            CultureInfo.CurrentCulture = kultura;
            Opcije.TipFp = Opcije.TipFpEnum.Fp550;
            Opcije.Operater = "1";
            Opcije.PortName = Environment.GetEnvironmentVariable("FP_PORT");
            kasa = new Kasa();
            // Gathering errors here lets a test assert on their codes, as
            // NoReplyIsReportedAsAnError does.
            kasa.KasaProgress += (s, e) => { if (e.Error != null) greske.Add(e.Error); };
            Assert.True(kasa.SpremiPort(), "the printer stand-in does not answer on " + Opcije.PortName);
            // Voiding a receipt still open means every test starts with no fiscal transaction in
            // progress.
            if (kasa.Status_fisk_transakcije().Otvoren == "1") kasa.StornoRacuna();
            // The arguments are rate group, PLU, price, name and stock, as F4 confirms by reading
            // an article back.
            kasa.ArtikalDefin("A", "1", "1.50", "Hleb", "100");
            kasa.ArtikalDefin("B", "2", "2.00", "Mleko", "100");
        }

        public void Dispose() => kasa.Dispose();

        /// <summary>
        /// Builds a receipt from the lines and pays the whole total in cash, for example 2 × 1.50 +
        /// 1 × 2.00 = 5.00. It then prints the receipt and asserts that ZavrsenRacun reported no
        /// error. If the event never fires, greska stays null, and ?? true turns that into a
        /// failure.
        /// </summary>
        private KasaBlokFP Racun(params StavkaFP[] stavke)
        {
            var blok = new KasaBlokFP { Kasa1 = kasa };
            blok.Stavke.AddRange(stavke);
            blok.Total = (double)blok.Stavke.Sum(s => s.Kolicina * s.Cena);
            blok.Gotovina = (decimal)blok.Total;
            blok.UkupnoPlaceno = blok.Total;
            bool? greska = null;
            blok.ZavrsenRacun += (s, g) => greska = g;
            blok.Stampa();
            Assert.False(greska ?? true);
            return blok;
        }

        /// <summary>
        /// The PLU is also used as the article code, so it matches articles 1 and 2 defined in the
        /// constructor.
        /// </summary>
        private static StavkaFP Stavka(int plu, decimal kolicina, decimal cena) => new StavkaFP { Plu = plu, Sifra = plu, Kolicina = kolicina, Cena = cena };

        [Fact]
        public void F1_ReceiptOfTwoItemsPaidInCash()
        {
            // The next receipt number is read before printing, because it must become this
            // receipt's document number.
            string sledeci = kasa.Pare_u_danu().BrojSledecegRacuna;
            var blok = Racun(Stavka(1, 2, 1.50m), Stavka(2, 1, 2.00m));

            Assert.Equal(sledeci, blok.Dokument);
            Assert.Equal(5.00m, blok.Iznos);
            Assert.Equal(5.00m, blok.Gotovina);
            // Tax is taken out of the gross amount of each group and rounded per group: 3.00 −
            // 3.00 / 1.21 ≈ 0.52 plus 2.00 − 2.00 / 1.07 ≈ 0.13, giving 0.65.
            Assert.Equal(Math.Round(3.00 - 3.00 / 1.21, 2) + Math.Round(2.00 - 2.00 / 1.07, 2), (double)blok.IznosPoreza, 2);
            var bon = kasa.TekuciBon().Porez;
            Assert.Equal(3.00, bon.TaxA, 2);
            Assert.Equal(2.00, bon.TaxB, 2);
            Assert.Equal("0", kasa.Status_fisk_transakcije().Otvoren);
            Assert.False(kasa.IsPaperOut());
        }

        [Fact]
        public void F1_ReceiptLeftOpenIsClosed()
        {
            // OtvoriRacun returns a positive value and ProdajUzPrikaz returns 0, which leaves 2 ×
            // 1.50 = 3.00 open on the printer. The block then closes it with a 3.00 cash payment.
            Assert.True(kasa.OtvoriRacun("1", "0000", "1") > 0);
            Assert.Equal(0, kasa.ProdajUzPrikaz(1, 2, 0, 0));
            var blok = new KasaBlokFP { Kasa1 = kasa, Total = 3, Gotovina = 3m, UkupnoPlaceno = 3 };
            bool? greska = null;
            blok.ZavrsenRacun += (s, g) => greska = g;

            blok.ZatvoriOtvoreniFiskalniRacun();

            Assert.False(greska ?? true);
            Assert.Equal("0", kasa.Status_fisk_transakcije().Otvoren);
        }

        [Fact]
        public void F1_PrinterFaultAtTheSubtotalLeftByTheCashierEndsTheReceiptOnce()
        {
            Assert.True(kasa.OtvoriRacun("1", "0000", "1") > 0);
            Assert.Equal(0, kasa.ProdajUzPrikaz(1, 1, 0, 0));
            var blok = new KasaBlokFP { Kasa1 = kasa, Total = 1.5, Gotovina = 1.5m, UkupnoPlaceno = 1.5 };
            var kraj = new List<bool>();
            blok.ZavrsenRacun += (s, g) => kraj.Add(g);
            // From here the printer gives no replies, so closing the receipt fails at the
            // subtotal.
            Pokvari("silent");

            // The cashier answers each message with its last button: Izlaz.
            Exception greska = null;
            // The close runs on its own STA thread because it shows modal messages. A Windows
            // Forms timer on that thread ticks every 100 ms inside each modal loop and clicks the
            // CancelButton of every open modal form.
            var nit = new Thread(() =>
            {
                var odgovor = new System.Windows.Forms.Timer { Interval = 100 };
                odgovor.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => ((Button)f.CancelButton).PerformClick());
                odgovor.Start();
                // ZatvoriFiskalniRacun is not public, so it is found and called by reflection. Any
                // exception is kept in greska and checked after Join.
                try { typeof(KasaBlokFP).GetMethod("ZatvoriFiskalniRacun", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(blok, null); }
                catch (Exception e) { greska = e; }
                finally { odgovor.Dispose(); }
            });
            nit.SetApartmentState(ApartmentState.STA);
            nit.Start();
            nit.Join();

            Assert.Null(greska);
            // The end event must be raised exactly once, carrying true for an error.
            Assert.Equal(new[] { true }, kraj);
            // The receipt is still open on the printer, so it is voided to leave none open for the
            // next test.
            kasa.StornoRacuna();
        }

        [Fact]
        public void F1_OpenReceiptIsVoided()
        {
            // The day's tax total is taken before the receipt, because voiding must leave it
            // unchanged.
            double dan = kasa.Porezi_u_danu().Porez.TaxSum;
            Assert.True(kasa.OtvoriRacun("1", "0000", "1") > 0);
            Assert.Equal(0, kasa.ProdajUzPrikaz(1, 3, 0, 0));
            Assert.Equal(4.50, kasa.Status_fisk_transakcije().Amount, 2);
            // A discount of 12,5 % as this culture writes it: 4.50 less 0.56.
            Assert.Equal(3.94, kasa.MedjuZbir("11", "12,5").Total, 2);

            kasa.StornoRacuna();

            Assert.Equal("0", kasa.Status_fisk_transakcije().Otvoren);
            // Both the transaction status and the general status must show the receipt closed
            // after voiding.
            Assert.False(kasa.Uzmi_status().OtvorenFiskalniIsecak);
            Assert.Equal(dan, kasa.Porezi_u_danu().Porez.TaxSum, 2);
        }

        [Fact]
        public void F2_XAndZReportsAndPeriodicReport()
        {
            // A first Z report empties the day, so the second covers only the two receipts below
            // and has the next closure number.
            int zakljucenje = int.Parse(kasa.Z_Izvjestaj().Closure);
            Racun(Stavka(1, 2, 1.50m));
            Racun(Stavka(2, 3, 2.00m), Stavka(1, 1, 1.50m));
            Assert.Equal(0, kasa.X_Izvjestaj("2"));

            DnevniIzvestaj z = kasa.Z_Izvjestaj();

            Assert.Equal(zakljucenje + 1, int.Parse(z.Closure));
            // The total is 2 × 1.50 + 3 × 2.00 + 1.50 = 10.50, split as 4.50 in group A and 6.00
            // in group B, all paid in cash.
            Assert.Equal(10.50, z.Total, 2);
            Assert.Equal(4.50, z.Porez.TaxA, 2);
            Assert.Equal(6.00, z.Porez.TaxB, 2);
            Assert.Equal(10.50, z.Gotovina, 2);
            Assert.Equal(0, kasa.Porezi_u_danu().Porez.TaxSum, 2);
            Assert.Equal(z.Closure, kasa.ZadnjiDnevniIzvestaj().Closure);

            // The periodic report for today returns 1 and becomes the last document, whose number
            // is then used to find it in the journal.
            Assert.Equal(1, kasa.IspisPeriodicnogIzvjestaja(DateTime.Today, DateTime.Today));
            int dokument = int.Parse(kasa.ZadnjiDokument());
            // The report follows closure z, so the journal is asked for closure z + 1 and a
            // document range of that single document.
            var jurnal = new JurnalStampa { Datumi = false, Zakljucenje = int.Parse(z.Closure) + 1, DokumentOd = dokument, DokumentDo = dokument };
            string izvestaj = kasa.JurnalRead(jurnal.Komanda);
            Assert.Contains("PERIODICNI IZVESTAJ", izvestaj);
            Assert.Contains("Z " + z.Closure, izvestaj);

            // A printer that stops answering ends the reading.
            Pokvari("dead");
            try
            {
                // With the printer not answering, the read must end within 60 seconds instead of
                // blocking the test.
                Assert.True(Task.Run(() => kasa.JurnalRead(jurnal.Komanda)).Wait(60000));
            }
            finally
            {
                // Removing the control file lets the printer reply to the tests that follow.
                File.Delete(Environment.GetEnvironmentVariable("FP_PORT") + ".ctl");
            }
        }

        [Fact]
        public void F3_CashInThenCashOut()
        {
            // A cash in of 0 gives the current counters, which serve as the baseline for the
            // differences below.
            Depozit pre = kasa.UnosGotovine(0);
            Depozit ulaz = kasa.UnosGotovine(100);
            Depozit izlaz = kasa.IznosGotovine(30);

            Assert.Equal(pre.CashIn + 100, ulaz.CashIn, 2);
            Assert.Equal(pre.CashSum + 100, ulaz.CashSum, 2);
            Assert.Equal(pre.CashOut + 30, izlaz.CashOut, 2);
            // Putting in 100 and taking out 30 leaves the cash sum 70 above the baseline.
            Assert.Equal(pre.CashSum + 70, izlaz.CashSum, 2);
            // Taking out one more than the cash held is refused, and the driver signals this with
            // a CashSum of −1.
            Assert.Equal(-1, kasa.IznosGotovine(izlaz.CashSum + 1).CashSum);
        }

        [Fact]
        public void F4_ArticleTaxRatesAndClock()
        {
            // ArtikalDefin returns the PLU it defined, and ArtikalInfo reads the same fields back
            // from the printer.
            Assert.Equal(7, kasa.ArtikalDefin("B", "7", "3.20", "Sok od jabuke", "12"));
            Artikal a = kasa.ArtikalInfo(7);
            Assert.Equal("Sok od jabuke", a.Naziv);
            Assert.Equal("B", a.Stopa);
            Assert.Equal(3.20, a.Cena, 2);
            Assert.Equal(12, a.Zaliha, 3);

            // The printer keeps the rates between tests, so the old ones are saved and put back in
            // finally.
            TrenPorez stare = kasa.TrenPorez();
            try
            {
                Assert.True(kasa.PostaviStope(new TrenPorez { TaxA = 20, TaxB = 10, TaxC = 0, TaxD = 20, TaxE = 10, TaxF = 5 }));
                TrenPorez nove = kasa.TrenPorez();
                Assert.Equal(new[] { 20.0, 10, 0, 20, 10, 5 }, new[] { nove.TaxA, nove.TaxB, nove.TaxC, nove.TaxD, nove.TaxE, nove.TaxF });
            }
            finally
            {
                kasa.PostaviStope(stare);
            }

            try
            {
                // The clock is read back within a five-second window, which allows for the time
                // between setting and reading.
                Assert.Equal(1, kasa.PostaviSat(2026, 3, 15, 18, 30, 0));
                DateTime sat = kasa.ZahtjevZaSatom();
                Assert.InRange(sat, new DateTime(2026, 3, 15, 18, 30, 0), new DateTime(2026, 3, 15, 18, 30, 5));
                // ZadajVreme sets the clock from a DateTime and, like PostaviSat, returns 1.
                Assert.Equal(1, kasa.ZadajVreme(new DateTime(2026, 3, 15, 18, 45, 30)));
                Assert.InRange(kasa.ZahtjevZaSatom(), new DateTime(2026, 3, 15, 18, 45, 30), new DateTime(2026, 3, 15, 18, 45, 35));
            }
            finally
            {
                // The printer's clock is set back to the computer's current time.
                DateTime n = DateTime.Now;
                kasa.PostaviSat(n.Year, n.Month, n.Day, n.Hour, n.Minute, n.Second);
            }
        }

        /// <summary>
        /// Writes the fault word into the control file beside the port. These tests use silent,
        /// nak, syntax and dead.
        /// </summary>
        private static void Pokvari(string kako) => File.WriteAllText(Environment.GetEnvironmentVariable("FP_PORT") + ".ctl", kako);

        [Fact]
        public void NoReplyIsReportedAsAnError()
        {
            double a = kasa.TrenPorez().TaxA;
            Pokvari("silent");
            // With no reply the read gives 0 and an error with code 11 is raised. The next read
            // expects the earlier rate again, so silence lasts for one command.
            Assert.Equal(0, kasa.TrenPorez().TaxA);
            Assert.Contains(greske, g => g.KodGreske == 11);
            Assert.Equal(a, kasa.TrenPorez().TaxA);
        }

        [Fact]
        public void NakMakesTheDriverSendTheFrameAgain()
        {
            double a = kasa.TrenPorez().TaxA;
            Pokvari("nak");
            // After a NAK the driver sends the frame again, so the rate is still read and no error
            // is collected.
            Assert.Equal(a, kasa.TrenPorez().TaxA);
            Assert.Empty(greske);
        }

        [Fact]
        public void SyntaxErrorStatusFailsTheCommand()
        {
            Pokvari("syntax");
            // The syntax-error status makes the login return 0, leaves no operator logged in and
            // sets SintaksnaGreska. The second call returns 1, so the fault lasts for one command.
            Assert.Equal(0, kasa.PostaviOperatera("1", "0000", "Kasir 1"));
            Assert.False(kasa.OperaterPrijavljen);
            Assert.True(kasa.StatusFP.SintaksnaGreska);
            Assert.Equal(1, kasa.PostaviOperatera("1", "0000", "Kasir 1"));
        }
    }
}
