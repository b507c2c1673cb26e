// Stand-in for the vendor's C1.Win.C1Input.C1TextBox: a TextBox whose Value is its text read as DataType.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1TextBox : TextBox, ISupportInitialize
    {
        public bool DateTimeInput { get; set; } = true;
        public NumericInputKeyFlags NumericInputKeys { get; set; }
        public FormatTypeEnum FormatType { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ErrorInfo ErrorInfo { get; } = new ErrorInfo();

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Type of Value; string by default.</summary>
        public Type DataType { get; set; } = typeof(string);

        /// <summary>The text as DataType; DBNull when it is empty or does not read as DataType.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            get
            {
                if (DataType == typeof(string)) return Text;
                try
                {
                    return string.IsNullOrWhiteSpace(Text) ? DBNull.Value : Convert.ChangeType(Text.Trim(), DataType, CultureInfo.CurrentCulture);
                }
                catch (Exception)
                {
                    return DBNull.Value;
                }
            }
            set { Text = value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.CurrentCulture); }
        }

        /// <summary>Validates the text as the control does when it loses focus: raises Validating, then Validated.</summary>
        public bool ValidateText()
        {
            var e = new CancelEventArgs();
            OnValidating(e);
            if (e.Cancel) return false;
            OnValidated(EventArgs.Empty);
            return true;
        }
    }
}
