// Stand-in for the vendor's C1.Win.C1InputPanel.InputTextBox: a text box item.
using System;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class InputTextBox : InputComponent
    {
        readonly TextBox _box;

        public InputTextBox() : base(new TextBox { Width = 100 }, BreakType.Row)
        {
            _box = (TextBox)Control;
            _box.TextChanged += (s, e) => Changed();
        }

        public bool ReadOnly { get { return _box.ReadOnly; } set { _box.ReadOnly = value; } }

        public override object BoundValue
        {
            get { return _box.Text; }
            set { _box.Text = Convert.ToString(value); }
        }
    }
}
