/*
 * Shows a StatusBits object as data-bound check boxes in a modal dialog.
 */
using System.Windows.Forms;

namespace ZaltaRio.FP
{
    public partial class frmStatus : Form
    {
        public frmStatus()
        {
            InitializeComponent();
        }

        public void Prikaz(StatusBits stat)
        {
            // Bind before ShowDialog, which blocks until the dialog closes.
            statusBitsBindingSource.DataSource = stat;
            ShowDialog();
        }

      
        private void frmStatus_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets Escape reach here from any control; setting DialogResult closes the
            // dialog.
            if (e.KeyCode == Keys.Escape)
                DialogResult = DialogResult.Cancel;
        }
    }
}
