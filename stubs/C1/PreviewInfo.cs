// Stand-in for the vendor's C1.Win.C1TrueDBGrid.PreviewInfo: the print preview window's settings.
using System.Drawing;

namespace C1.Win.C1TrueDBGrid
{
    public class PreviewInfo
    {
        public Point Location { get; set; }
        public Size Size { get; set; }
        public double ZoomFactor { get; set; } = 100;
    }
}
