// Stand-in for the vendor's C1.Win.C1TrueDBGrid.C1TrueDBGrid: a DataGridView with the grid's Row and Rebind.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1TrueDBGrid
{
    public class C1TrueDBGrid : DataGridView
    {
        int _changedRow = -1;

        public C1TrueDBGrid()
        {
            // The grid's own defaults: no deleting rows unless allowed; new rows come from AllowAddNew.
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
        }

        /// <summary>Raised when the current row moves off a row whose cells were changed.</summary>
        public event EventHandler AfterUpdate;

        /// <summary>Down on the last row, or Insert, adds a row to the data source.</summary>
        public bool AllowAddNew { get; set; }
        public bool AllowDelete { get { return AllowUserToDeleteRows; } set { AllowUserToDeleteRows = value; } }
        public bool AllowUpdate { get { return !ReadOnly; } set { ReadOnly = !value; } }
        public bool AlternatingRows
        {
            get { return !AlternatingRowsDefaultCellStyle.BackColor.IsEmpty; }
            set { AlternatingRowsDefaultCellStyle.BackColor = value ? Color.AliceBlue : Color.Empty; }
        }
        public int CaptionHeight { get { return ColumnHeadersHeight; } set { ColumnHeadersHeight = value; } }
        public int RowHeight { get { return RowTemplate.Height; } set { RowTemplate.Height = value; } }
        public string GroupByCaption { get; set; }
        public bool UseCompatibleTextRendering { get; set; }
        public List<Image> Images { get; } = new List<Image>();
        public PreviewInfo PreviewInfo { get; } = new PreviewInfo();
        public PrintInfo PrintInfo { get; } = new PrintInfo();
        /// <summary>The saved column layout; the columns here come from the data source.</summary>
        public string PropBag { get; set; }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (e.RowIndex >= 0) _changedRow = e.RowIndex;
        }

        protected override void OnRowEnter(DataGridViewCellEventArgs e)
        {
            base.OnRowEnter(e);
            if (_changedRow < 0 || e.RowIndex == _changedRow) return;
            _changedRow = -1;
            AfterUpdate?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!AddNewRow(e)) base.OnKeyDown(e);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            return AddNewRow(e) || base.ProcessDataGridViewKey(e);
        }

        bool AddNewRow(KeyEventArgs e)
        {
            bool last = CurrentCell == null || CurrentCell.RowIndex == RowCount - 1;
            if (!AllowAddNew || DataSource == null || !(e.KeyCode == Keys.Insert || (e.KeyCode == Keys.Down && last))) return false;
            EndEdit();
            BindingContext[DataSource, DataMember].AddNew();
            e.Handled = true;
            return true;
        }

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
