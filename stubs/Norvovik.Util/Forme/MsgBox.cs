// Stand-in for the maker's Norvovik.Util.Forme.MsgBox (not available): a modal message box whose text
// may hold simple HTML (<br>, <b>, <font>) and whose buttons can carry their own captions.
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Norvovik.Util.Forme
{
    public static class MsgBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Information, null);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, caption, buttons, icon, null);
        }

        /// <summary>As the overload with captions; the first button is the one Enter takes.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string[] buttonCaptions)
        {
            return Show(text, caption, buttons, icon, buttonCaptions);
        }

        public static DialogResult Greska(string text)
        {
            return Show(text, "Greška", MessageBoxButtons.OK, MessageBoxIcon.Error, null);
        }

        public static DialogResult Greska(string text, System.Exception ex)
        {
            return Greska(text + "<br>" + ex.Message);
        }

        /// <summary>
        /// buttonCaptions name the buttons in the order of the MessageBoxButtons choice (an empty caption
        /// keeps the usual one).
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string[] buttonCaptions)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            string plain = Regex.Replace(Regex.Replace(text ?? "", "<br\\s*/?>", "\n", RegexOptions.IgnoreCase), "<[^>]+>", "");
            using (var form = new Form { Text = caption, StartPosition = FormStartPosition.CenterScreen, FormBorderStyle = FormBorderStyle.FixedDialog,
                       MinimizeBox = false, MaximizeBox = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
            {
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Padding = new Padding(12) };
                // The text is measured wrapped at 500 pixels, so the box is as tall as its lines and the buttons stay below them.
                var label = new Label { Text = plain };
                label.Size = TextRenderer.MeasureText(plain, label.Font, new Size(500, 0), TextFormatFlags.WordBreak);
                panel.Controls.Add(label);
                var row = new FlowLayoutPanel { WrapContents = false, AutoSize = true };
                // The captions are read from the end, so a list longer than the buttons names the last ones.
                int skip = buttonCaptions == null ? 0 : System.Math.Max(0, buttonCaptions.Length - results.Length);
                for (int i = 0; i < results.Length; i++)
                {
                    string own = buttonCaptions != null && i + skip < buttonCaptions.Length ? buttonCaptions[i + skip] : null;
                    var b = new Button { Text = string.IsNullOrEmpty(own) ? results[i].ToString() : own, DialogResult = results[i], AutoSize = true };
                    row.Controls.Add(b);
                    if (i == 0) form.AcceptButton = b;
                    // Esc answers the last button (No, Cancel, or a lone OK).
                    if (i == results.Length - 1) form.CancelButton = b;
                }
                panel.Controls.Add(row);
                form.Controls.Add(panel);
                return form.ShowDialog();
            }
        }
    }
}
