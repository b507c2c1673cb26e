// Stand-in for the vendor's C1.Win.C1InputPanel.InputSeparator: a horizontal line between items.
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class InputSeparator : InputComponent
    {
        public InputSeparator() : base(new Label { AutoSize = false, Height = 11, Width = 300 }, BreakType.Row)
        {
            Control.Paint += (s, e) => e.Graphics.DrawLine(SystemPens.ControlDark, 0, Control.Height / 2, Control.Width, Control.Height / 2);
        }
    }
}
