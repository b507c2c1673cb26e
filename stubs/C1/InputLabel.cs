// Stand-in for the vendor's C1.Win.C1InputPanel.InputLabel: a caption, by default on the row of the item after it.
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class InputLabel : InputComponent
    {
        public InputLabel() : base(new Label { AutoSize = false, Height = 23, Width = 80, TextAlign = ContentAlignment.MiddleLeft }, BreakType.None)
        {
        }
    }
}
