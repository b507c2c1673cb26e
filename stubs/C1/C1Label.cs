// Stand-in for the vendor's C1.Win.C1Input.C1Label: a Label that shows its Value unless its Text is detached.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1Label : Label, ISupportInitialize
    {
        object _value;

        public bool TextDetached { get; set; }

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                if (!TextDetached) Text = Convert.ToString(value);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
