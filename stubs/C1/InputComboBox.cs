// Stand-in for the vendor's C1.Win.C1InputPanel.InputComboBox: a drop-down list item.
using System;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class InputComboBox : InputComponent
    {
        readonly ComboBox _combo;

        public InputComboBox() : base(new ComboBox { Width = 100 }, BreakType.Row)
        {
            _combo = (ComboBox)Control;
            _combo.SelectedIndexChanged += (s, e) => Changed();
        }

        public ComboBox.ObjectCollection Items => _combo.Items;

        public InputComboBoxStyle DropDownStyle
        {
            get { return _combo.DropDownStyle == ComboBoxStyle.DropDownList ? InputComboBoxStyle.DropDownList : InputComboBoxStyle.DropDown; }
            set { _combo.DropDownStyle = value == InputComboBoxStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public int SelectedIndex { get { return _combo.SelectedIndex; } set { _combo.SelectedIndex = value; } }

        public override object BoundValue
        {
            get { return _combo.SelectedItem ?? _combo.Text; }
            set { _combo.SelectedItem = value; }
        }
    }
}
