// Stand-in for the vendor's C1.Win.C1InputPanel.InputNumericBox: a numeric item.
using System;
using System.Windows.Forms;

namespace C1.Win.C1InputPanel
{
    public class InputNumericBox : InputComponent
    {
        readonly NumericUpDown _box;

        public InputNumericBox() : base(new NumericUpDown { Width = 100 }, BreakType.Row)
        {
            _box = (NumericUpDown)Control;
            _box.ValueChanged += (s, e) => Changed();
        }

        public decimal Maximum { get { return _box.Maximum; } set { _box.Maximum = value; } }
        public decimal Minimum { get { return _box.Minimum; } set { _box.Minimum = value; } }
        public bool ReadOnly { get { return _box.ReadOnly; } set { _box.ReadOnly = value; } }
        /// <summary>
        /// This is only stored, and the spin buttons always show, whereas the vendor's box hides
        /// them when it is false.
        /// </summary>
        public bool ShowSpinButtons { get; set; } = true;

        /// <summary>A .NET number format: "n0" shows thousands separators, the digit after n or N the decimals.</summary>
        public string Format
        {
            get { return _format; }
            set
            {
                _format = value;
                _box.ThousandsSeparator = value != null && value.StartsWith("n", StringComparison.OrdinalIgnoreCase);
                _box.DecimalPlaces = value != null && value.Length > 1 && char.IsDigit(value[1]) ? value[1] - '0' : 0;
            }
        }
        string _format;

        public override object BoundValue
        {
            get { return _box.Value; }
            set
            {
                var v = value == null || value is DBNull ? 0m : Convert.ToDecimal(value);
                _box.Value = Math.Max(_box.Minimum, Math.Min(_box.Maximum, v));
            }
        }
    }
}
