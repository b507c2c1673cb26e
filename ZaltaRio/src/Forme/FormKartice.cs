/*
 * Edits POS terminals and, below them, the payment cards of the selected terminal, each shown in
 * an input panel and a grid. The constructor loads the terminals from a KasaUow into a list bound
 * to the terminal binding source. The card binding source is chained to the terminal source, so it
 * follows the current terminal. Changes are saved by the terminal navigator's save button and
 * again on closing, which also disposes the unit of work. The find controls search through the
 * terminal navigator.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1InputPanel;
using Norvovik.Util.Forme;
using ZaltaRio.Data;
using ZaltaRio.DataAccess;

namespace ZaltaRio.Forme
{
    public partial class FormKartice : Form
    {
        /// <summary>
        /// One instance is shared by loading, the save button and closing.
        /// </summary>
        private KasaUow _repository;

        public FormKartice()
        {
            InitializeComponent();
            Lokalizacija.PrevediNavigator(nav_PL_PosTerminali);
            Lokalizacija.PrevediNavigator(nav_PLKartice);

            try
            {
                _repository = new KasaUow();
                _plPosTerminalis = _repository.PlPosTerminalis.ToList();
                bsPosTerminali.DataSource = _plPosTerminalis;
                // Given once the terminals are there: Mono's BindingSource drops a DataMember set before its
                // DataSource, and fails on one set while the parent list was still empty.
                bsKartice.DataMember = "PlKartices";
            }
            catch (Exception ex)
            {
                // The error is shown and swallowed, so the form still opens, with no terminals
                // bound.
                MsgBox.Greska("Greška kod pristupa podacima", ex);
            }
        }

        private void nav_PL_PosTerminali_SaveData(object sender, EventArgs e)
        {
            _repository.SaveChanges();
        }
        private void FormKartice_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                _repository.SaveChanges();
                _repository.Dispose();
            }
            catch (Exception ex)
            {
                // Only reported: closing is not cancelled.
                MsgBox.Greska("Greška kod upisa kartica", ex);
            }
        }
        private void btnFind_Click(object sender, EventArgs e)
        {
            Lokalizacija.Find(nav_PL_PosTerminali, cboFindPolja.Text, txtFindVal.Text);
        }

        private void c1InputPanel1_Enter(object sender, EventArgs e)
        {
            // Runs each time focus enters the terminal panel, before btnFind uses the combo.
            Lokalizacija.FindIni(nav_PL_PosTerminali, cboFindPolja);
        }
    }
}
