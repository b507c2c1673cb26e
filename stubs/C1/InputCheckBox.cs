// Stand-in for the vendor's C1.Win.C1InputPanel.InputCheckBox: a check box item.
using System;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class InputCheckBox : InputComponent
    {
        readonly CheckBox _check;

        public InputCheckBox() : base(new CheckBox { AutoSize = true }, BreakType.Row)
        {
            _check = (CheckBox)Control;
            _check.CheckedChanged += (s, e) => Changed();
        }

        public bool Checked { get { return _check.Checked; } set { _check.Checked = value; } }

        public override object BoundValue
        {
            get { return _check.Checked; }
            set { _check.Checked = value != null && !(value is DBNull) && Convert.ToBoolean(value); }
        }
    }
}
