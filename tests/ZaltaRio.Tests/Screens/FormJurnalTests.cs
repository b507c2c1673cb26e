/*
 * Reads the day's fiscal journal through the journal form, using a printer on the port named by
 * FP_PORT. An X report is printed first. Then the form's read, save and info buttons are clicked
 * in that order, and the read text, the saved file and the info fields are checked.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1InputPanel;
using Xunit;
using ZaltaRio.FP;
using ZaltaRio.Forme;

namespace ZaltaRio.Tests.Screens
{
    /// <summary>
    /// Tests in this collection use the same printer and run one after another.
    /// </summary>
    [Collection("FiscalPrinter")]
    public class FormJurnalTests
    {
        /// <summary>S5: today's journal is read from the printer into the box and saved to its file; its info is read.</summary>
        [Fact]
        public void S5_JournalReadSavedAndItsInfoRead()
        {
            var kultura = new CultureInfo("sr-Latn-ME");
            kultura.DateTimeFormat.TimeSeparator = ":";
            // Sets the current thread's culture, with ':' as the time separator, before the form
            // is made.
            CultureInfo.CurrentCulture = kultura;
            Opcije.TipFp = Opcije.TipFpEnum.Fp550;
            Opcije.PortName = Environment.GetEnvironmentVariable("FP_PORT");
            using (var kasa = new Kasa())
            {
                Assert.True(kasa.SpremiPort(), "the printer stand-in does not answer on " + Opcije.PortName);
                // The X report gives the journal its content; its heading is expected in the text
                // read back.
                Assert.Equal(0, kasa.X_Izvjestaj("2"));
                // Both dates in the name are today's, and the file is relative to the working
                // directory. Deleting it first keeps an older file from passing the comparison.
                string fajl = string.Format("Jurnal{0:ddMMyy}-{0:ddMMyy}", DateTime.Today);
                File.Delete(fajl);
                string procitano = null;
                object iskorisceno = null, oznaka = null;

                Ekran.Radi(() => new FormJurnal(), f => f.Prikaz(kasa), f =>
                {
                    Ekran.Polje<InputButton>(f, "btnCitajZurnal").PerformClick();
                    procitano = Ekran.Polje<TextBox>(f, "txtStatus").Text;
                    Ekran.Polje<InputButton>(f, "btnSnimiJurnal").PerformClick();
                    Ekran.Polje<InputButton>(f, "btnProcitajInfo").PerformClick();
                    iskorisceno = Ekran.Polje<InputNumericBox>(f, "numUsed").BoundValue;
                    oznaka = Ekran.Polje<InputTextBox>(f, "txtFlag").BoundValue;
                });

                Assert.Contains("X IZVESTAJ", procitano);
                Assert.Equal(procitano, File.ReadAllText(fajl));
                Assert.Equal("P", oznaka);
                Assert.True((decimal)iskorisceno > 0);
                File.Delete(fajl);
            }
        }
    }
}
