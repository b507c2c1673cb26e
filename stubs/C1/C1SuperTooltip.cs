// Stand-in for the vendor's C1.Win.C1SuperTooltip.C1SuperTooltip: tooltips for controls (plain WinForms tooltips).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1SuperTooltip
{
    public class C1SuperTooltip : Component
    {
        readonly ToolTip _tip;

        public C1SuperTooltip(IContainer container)
        {
            _tip = new ToolTip(container);
        }

        /// <summary>
        /// Stored but unused here, unlike C1SuperTooltip, which draws tips in it.
        /// </summary>
        public Font Font { get; set; }
        public RightToLeft RightToLeft { get; set; }

        public void SetToolTip(Control control, string text)
        {
            _tip.SetToolTip(control, text);
        }
    }
}
