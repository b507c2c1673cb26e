// Stand-in for the vendor's C1.Win.C1InputPanel.InputDatePicker: a date item.
using System;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class InputDatePicker : InputComponent
    {
        readonly DateTimePicker _picker;

        public InputDatePicker() : base(new DateTimePicker { Width = 100, Format = DateTimePickerFormat.Short }, BreakType.Row)
        {
            _picker = (DateTimePicker)Control;
            _picker.ValueChanged += (s, e) => Changed();
        }

        public DateTime Value { get { return _picker.Value; } set { _picker.Value = value; } }

        public override object BoundValue
        {
            get { return _picker.Value; }
            set { _picker.Value = value == null || value is DBNull ? DateTime.Today : Convert.ToDateTime(value); }
        }
    }
}
