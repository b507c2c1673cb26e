// Stand-in for the vendor's C1.Win.C1InputPanel.InputGroupHeader: a bold caption over a group of items.
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class InputGroupHeader : InputComponent
    {
        public InputGroupHeader() : base(new Label { AutoSize = false, Height = 22, Width = 320, TextAlign = ContentAlignment.MiddleLeft }, BreakType.Row)
        {
            Control.Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
        }
    }
}
