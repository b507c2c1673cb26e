// Stand-in for the vendor's C1.Win.C1TrueDBGrid.C1TrueDBGrid: a DataGridView with the grid's Row and Rebind.
using System.Windows.Forms;

namespace C1.Win.C1TrueDBGrid
{
    public class C1TrueDBGrid : DataGridView
    {
        /// <summary>The current row; setting it moves the current cell to that row.</summary>
        public int Row
        {
            get { return CurrentCell?.RowIndex ?? -1; }
            set
            {
                if (value >= 0 && value < Rows.Count && ColumnCount > 0)
                {
                    var col = CurrentCell?.ColumnIndex ?? FirstDisplayedColumn();
                    CurrentCell = this[col, value];
                }
            }
        }

        /// <summary>Reads the rows again from the data source (the columns stay as they are).</summary>
        public void Rebind(bool holdFields)
        {
            if (DataSource is BindingSource bs) bs.ResetBindings(false);
            else Refresh();
        }

        int FirstDisplayedColumn()
        {
            foreach (DataGridViewColumn c in Columns)
                if (c.Visible) return c.Index;
            return 0;
        }
    }
}
