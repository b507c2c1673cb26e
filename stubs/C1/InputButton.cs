// Stand-in for the vendor's C1.Win.C1InputPanel.InputButton: a button item with an image and text.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class InputButton : InputComponent
    {
        readonly Button _button;

        public InputButton() : base(new Button { Height = 38, Width = 100, TextImageRelation = TextImageRelation.ImageBeforeText }, BreakType.Row)
        {
            _button = (Button)Control;
        }

        public event EventHandler Click
        {
            add { _button.Click += value; }
            remove { _button.Click -= value; }
        }

        public override Image Image { get { return _button.Image; } set { _button.Image = value; } }

        public void PerformClick()
        {
            _button.PerformClick();
        }
    }
}
