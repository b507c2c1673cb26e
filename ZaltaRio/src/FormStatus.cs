/*
 * A small fixed dialog, centred on the screen, that shows how far a job has got. A caller hands
 * slanje_PrenosProgress to a PrenosEventHandler event, and each report resets the bar's range and
 * position and the label's text.
 */
using System.Windows.Forms;
using ZaltaRio.Prenos;

namespace ZaltaRio
{
    /// <summary>Shows the progress of a job that reports through PrenosEventHandler.</summary>
    public class FormStatus : Form
    {
        private readonly Label lblStatus = new Label { Dock = DockStyle.Top, Height = 30, Text = "Štampa računa..." };
        private readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Top };

        public FormStatus()
        {
            Text = "Status";
            ClientSize = new System.Drawing.Size(360, 60);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // The label is added after the bar, so it is docked first and sits above the bar.
            Controls.Add(progress);
            Controls.Add(lblStatus);
        }

        public void slanje_PrenosProgress(object sender, PrenosProgressCancelEventArgs e)
        {
            progress.Maximum = e.Max;
            // The bar throws when Value is above Maximum, so the value is capped at Max, which is
            // set just before.
            progress.Value = System.Math.Min(e.Value, e.Max);
            lblStatus.Text = e.Akcija == ProgresAkcija.Zavrseno ? "Završeno" : $"Štampa računa: {e.Value} od {e.Max}";
            // Lets the dialog repaint between reports when the job runs on the UI thread.
            Application.DoEvents();
        }
    }
}
