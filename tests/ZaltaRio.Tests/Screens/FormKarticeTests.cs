/*
 * Drives the card screen. A terminal is found by number through the search fields, its bank is
 * edited and a card is added through the card navigator. The terminal navigator's save then writes
 * both, and the test checks the database while the form is still open.
 */
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1InputPanel;
using Xunit;
using ZaltaRio.Forme;

namespace ZaltaRio.Tests.Screens
{
    public class FormKarticeTests
    {
        /// <summary>
        /// Presses the navigator button with the given caption; Single throws if none or several
        /// match.
        /// </summary>
        static void Klik(InputDataNavigator nav, string dugme) =>
            nav.Control.Controls.OfType<Button>().Single(b => b.Text == dugme).PerformClick();

        /// <summary>S3: the terminal is found by its number, a card is added to it, and the navigator saves both.</summary>
        [Fact]
        public void S3_TerminalFoundAndItsNewCardSaved()
        {
            Ekran.Baza();
            // Two terminals are inserted, so the search must pick 92 (NLB) over 91 (CKB).
            Ekran.Sql("DELETE FROM PL_PosTerminali WHERE PosTerminal IN (91, 92)");
            Ekran.Sql("INSERT INTO PL_PosTerminali (PosTerminal, Banka, Partner, Aktivan) VALUES (91, 'CKB', '0000', 1)");
            Ekran.Sql("INSERT INTO PL_PosTerminali (PosTerminal, Banka, Partner, Aktivan) VALUES (92, 'NLB', '0000', 1)");
            Ekran.Radi(() => new FormKartice(), f => f.ShowDialog(), f =>
            {
                T Stavka<T>(string ime) => Ekran.Polje<T>(f, ime);
                Stavka<InputTextBox>("txtFindVal").Control.Focus();
                Stavka<InputComboBox>("cboFindPolja").Control.Text = "PosTerminal";
                Stavka<InputTextBox>("txtFindVal").Control.Text = "92";
                Stavka<InputButton>("btnFind").PerformClick();
                Assert.Equal("NLB", Stavka<InputTextBox>("txtBanka").Control.Text);

                Stavka<InputTextBox>("txtBanka").Control.Text = "NLB banka";
                Klik(Stavka<InputDataNavigator>("nav_PLKartice"), "+");
                ((NumericUpDown)Stavka<InputNumericBox>("numCardID").Control).Value = 5;
                Stavka<InputTextBox>("txtNaziv").Control.Text = "Visa";
                // Only the terminal navigator's S is pressed, yet the card row is expected to be
                // saved too.
                Klik(Stavka<InputDataNavigator>("nav_PL_PosTerminali"), "S");

                Assert.Equal("NLB banka", Ekran.Skalar("SELECT Banka FROM PL_PosTerminali WHERE PosTerminal = 92"));
                // CONCAT checks name and partner in one query; the card's partner is expected to
                // read K000.
                Assert.Equal("Visa K000", Ekran.Skalar("SELECT CONCAT(Naziv, ' ', Partner) FROM PLKartice WHERE PosTerminal = 92 AND CardID = 5"));
            });
        }
    }
}
