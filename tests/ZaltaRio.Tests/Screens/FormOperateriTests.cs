/*
 * Adds a cashier through the operators grid the way a user does, and checks that leaving the new
 * row saves it to Korisnici.
 */
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;
using Xunit;

namespace ZaltaRio.Tests.Screens
{
    public class FormOperateriTests
    {
        /// <summary>S2: a cashier typed into a new grid row (Down on the last row) is saved when the row is left.</summary>
        [Fact]
        public void S2_UserAddedInTheGridIsSaved()
        {
            Ekran.Baza();
            Ekran.Sql("DELETE FROM Korisnici WHERE RBr IN (76, 77)");
            // Row 76 gives the grid a last row to press Down on; 77 is deleted first, so the
            // cashier that is typed in is new.
            Ekran.Sql("INSERT INTO Korisnici (RBr, Korisnik, Ime, Nivo, Aktivan) VALUES (76, 'ana', 'Ana Anić', 0, 1)");
            Ekran.Radi(() => new FormOperateri(), f => f.ShowDialog(), f =>
            {
                var grid = Ekran.Polje<C1TrueDBGrid>(f, "grdKasiri");
                grid.Focus();
                grid.CurrentCell = grid["RBr", grid.RowCount - 1];
                // OnKeyDown is protected, so reflection sends the Down key that adds a row below
                // the last one.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new KeyEventArgs(Keys.Down) });
                int novi = grid.RowCount - 1;
                foreach (var (kolona, vrednost) in new[] { ("RBr", "77"), ("Korisnik", "marko"), ("Ime", "Marko Marković") })
                {
                    grid.CurrentCell = grid[kolona, novi];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = vrednost;
                    grid.NotifyCurrentCellDirty(true);
                    // Each cell is marked dirty and then committed by EndEdit.
                    grid.EndEdit();
                }
                // Moving to the first row leaves the new row, which is what saves it.
                grid.CurrentCell = grid["RBr", 0];

                Assert.Equal("marko", Ekran.Skalar("SELECT Korisnik FROM Korisnici WHERE RBr = 77"));
            });
        }
    }
}
