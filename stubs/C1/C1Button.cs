// Stand-in for the vendor's C1.Win.C1Input.C1Button: a Button.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1Button : Button, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
