/*
 * Drives a fiscal printer's journal from a dialog: printing it, reading it back as text, reading
 * journal info and saving the read text to a file. One JurnalStampa object is bound to the upper
 * panel; each device button casts the current bound item, turns it into a command string, sends it
 * through IKasa and shows the reply in txtStatus. Saving writes whatever txtStatus holds. The
 * device comes from Prikaz or is created on first use; only a form-created device is disposed on
 * closing.
 */
using ZaltaRio.FP;
using ZaltaRio.FP.FP1000;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace ZaltaRio.Forme
{
    public partial class FormJurnal : Form
    {
        IKasa _kasa;
        JurnalStampa _jurnal1;
        /// <summary>
        /// True only after Prikaz supplied the device, so FormJurnal_FormClosing leaves the
        /// caller's device undisposed.
        /// </summary>
        bool _izKase;

        public FormJurnal()
        {
            InitializeComponent();
        }

        public void Prikaz(IKasa kasa1)
        {
            _kasa = kasa1;
            _izKase = true;
            ShowDialog();
        }

        private void FormJurnal_Load(object sender, EventArgs e)
        {
            OtvoriDb();
        }

        private void OtvoriDb()
        {
            _jurnal1 = new JurnalStampa();
            c1InputPanel1.DataSource = null;
            // A one-item BindingList makes _jurnal1 the binding source's Current, which the click
            // handlers cast back to read the user's edits.
            jurnalStampaBindingSource.DataSource = new BindingList<JurnalStampa>(new[] { _jurnal1 });
            c1InputPanel1.SetDataBinding(jurnalStampaBindingSource, null, false);
        }

        private void btnStampa_Click(object sender, EventArgs e)
        {
            if (_kasa == null)
            {
                _kasa = new Kasa();
            }

            if (!_kasa.SpremiPort())
                return;

            Dugmad(false);

            _jurnal1 = (JurnalStampa)jurnalStampaBindingSource.Current;
            var status = _kasa.JurnalPrint(_jurnal1.Komanda);
            txtStatus.Text = status;

            Dugmad(true);
            // Save stays disabled after printing, since txtStatus then holds the print reply
            // rather than read journal text.
            btnSnimiJurnal.Enabled = false;
        }

        private void CitajZurnal()
        {
            if (_kasa == null)
            {
                _kasa = new Kasa();
            }

            if (!_kasa.SpremiPort())
                throw new InvalidOperationException("Port nije spreman.");

            _jurnal1 = (JurnalStampa)jurnalStampaBindingSource.Current;
            _jurnal1.Kondenzovano = false;
            var komanda = _jurnal1.Komanda;

            // A leading "P" is swapped for "R" and the rest is kept. Any other command is sent
            // unchanged.
            if (komanda.StartsWith("P"))
            {
                komanda = komanda.Remove(0, 1);
                komanda = "R" + komanda;
            }

            var status = _kasa.JurnalRead(komanda);
            txtStatus.Text = status;
        }

        private void btnProcitajInfo_Click(object sender, EventArgs e)
        {
            if (_kasa == null)
            {
                _kasa = new Kasa();
            }

            Dugmad(false);

            var status = _kasa.JurnalPrint("I");
            txtStatus.Text = status;
            var ji = JurnalInfo.Parse(status);
            // The parsed JurnalInfo is bound directly to the lower panel, bypassing
            // jurnalInfoBindingSource.
            c1InputPanel2.SetDataBinding(ji, null, false);

            Dugmad(true);
            btnSnimiJurnal.Enabled = false;
        }

        private void Dugmad(bool ukljuci)
        {
            btnProcitajInfo.Enabled = ukljuci;
            btnStampa.Enabled = ukljuci;
            btnSnimiJurnal.Enabled = ukljuci;
        }

        private void btnCitajZurnal_Click(object sender, EventArgs e)
        {
            try
            {
                Dugmad(false);
                // CitajZurnal throws when the port is not ready, so only a completed read reaches
                // the line that enables saving.
                CitajZurnal();
                Dugmad(true);
                btnSnimiJurnal.Enabled = true;
            }
            catch (Exception ex)
            {
                txtStatus.Text = "Greška: " + ex.ToString();
                Dugmad(true);
                btnSnimiJurnal.Enabled = false;
            }
        }

        private void FormJurnal_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_izKase)
            {
                // Disposes only a device this form created itself.
                _kasa?.Dispose(true);
                _kasa = null;
            }
        }

        private void btnSnimiJurnal_Click(object sender, EventArgs e)
        {
            // The name joins both dates as day, month and two-digit year. It has no extension and
            // is relative to the current working directory.
            var filename = string.Format("Jurnal{0:ddMMyy}-{1:ddMMyy}", inputDatePicker1.Value, inputDatePicker2.Value);
            if (File.Exists(filename))
                File.Delete(filename);
            using (StreamWriter sw = new StreamWriter(filename, false))
            {
                sw.Write(txtStatus.Text);
                sw.Flush();
            }
        }
    }
}
