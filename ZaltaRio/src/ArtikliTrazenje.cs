/*
 * A modal search over a list the caller owns. Prikaz fills the list from the repository when it is
 * empty, clears the search text and shows the form. Each TextChanged re-runs Filtriraj, which
 * rebinds the grid to a fresh filtered copy. The key handler turns Enter, Esc, Up and Down into
 * choosing, cancelling and moving the current row while the cashier types. After the dialog
 * closes, Prikaz reads the choice from the binding source.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZaltaRio.Data;
using ZaltaRio.DataAccess;

namespace ZaltaRio
{
    /// <summary>
    /// Article search (F3): the list filters as the cashier types part of a code, name or barcode; Enter or a
    /// double click picks the current article. The form is kept and reused by its caller.
    /// </summary>
    public class ArtikliTrazenje : Form
    {
        private readonly TextBox txtTrazi = new TextBox { Dock = DockStyle.Top, Font = new Font("Microsoft Sans Serif", 11.25F) };
        private readonly DataGridView grdArtikli = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false
        };
        private readonly BindingSource bsArtikli = new BindingSource();
        /// <summary>
        /// Stays null until Prikaz first runs; until then Filtriraj returns at once.
        /// </summary>
        private BindingList<ArtikliFp> _artikli;

        public ArtikliTrazenje()
        {
            Text = "Traženje artikla";
            ClientSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            // KeyPreview lets the form's KeyDown see keys before the focused text box does, so
            // Enter, Esc and the arrows work while typing.
            KeyPreview = true;
            grdArtikli.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Sifra", HeaderText = "Šifra", Width = 70 });
            grdArtikli.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "NazivArtikla", HeaderText = "Naziv", Width = 300 });
            grdArtikli.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Barkod", HeaderText = "Barkod", Width = 130 });
            grdArtikli.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Cena", HeaderText = "Cijena", Width = 80 });
            grdArtikli.DataSource = bsArtikli;
            Controls.Add(grdArtikli);
            // The grid is added before the text box on purpose: docking lays out the later-added
            // control first, so the Top box takes the top edge and the Fill grid gets the rest.
            Controls.Add(txtTrazi);
            txtTrazi.TextChanged += (s, e) => Filtriraj();
            // RowIndex is -1 for a header double click, and that must not choose anything.
            grdArtikli.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) DialogResult = DialogResult.OK; };
            KeyDown += ArtikliTrazenje_KeyDown;
        }

        /// <summary>
        /// Shows the search over the given articles (loaded from the repository when the list is empty) and
        /// returns the chosen article's code, or an empty text when the search is left with Esc.
        /// </summary>
        public string Prikaz(BindingList<ArtikliFp> artikli, KasaUow repository)
        {
            // The caller's list is filled in place, sorted by name, so it keeps the articles for
            // later calls and the repository is read only while the list is empty.
            if (artikli.Count == 0)
                foreach (var a in repository.ArtikliFps.OrderBy(a => a.NazivArtikla))
                    artikli.Add(a);
            _artikli = artikli;
            // Setting Text raises TextChanged only when the text actually changes, so Filtriraj is
            // also called directly to rebuild from the current list.
            txtTrazi.Text = "";
            Filtriraj();
            ActiveControl = txtTrazi;
            // Any close other than OK, or no current article, gives an empty text.
            if (ShowDialog() != DialogResult.OK || !(bsArtikli.Current is ArtikliFp izabran))
                return "";
            return izabran.Sifra.ToString();
        }

        private void Filtriraj()
        {
            if (_artikli == null) return;
            var t = txtTrazi.Text.Trim();
            // Each call binds a new list, so the current row goes back to the first match. For
            // example, typing 12 keeps code 125, any barcode starting with 12, and any name
            // containing 12 in any case. Code and barcode match only as a prefix.
            bsArtikli.DataSource = t.Length == 0 ? _artikli.ToList() : _artikli.Where(a =>
                a.Sifra.ToString().StartsWith(t) || (a.Barkod ?? "").StartsWith(t) ||
                (a.NazivArtikla ?? "").IndexOf(t, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
        }

        private void ArtikliTrazenje_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // Enter on an empty list chooses nothing, but the key is still swallowed so
                    // the text box never receives it.
                    if (bsArtikli.Count > 0) DialogResult = DialogResult.OK;
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    e.Handled = e.SuppressKeyPress = true;
                    break;
                case Keys.Down:
                    // Up and Down move the grid's current row while focus stays in the text box.
                    // At either end the key is left unhandled.
                    if (txtTrazi.Focused && bsArtikli.Position < bsArtikli.Count - 1) { bsArtikli.MoveNext(); e.Handled = true; }
                    break;
                case Keys.Up:
                    if (txtTrazi.Focused && bsArtikli.Position > 0) { bsArtikli.MovePrevious(); e.Handled = true; }
                    break;
            }
        }
    }
}
