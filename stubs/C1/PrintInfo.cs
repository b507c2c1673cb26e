// Stand-in for the vendor's C1.Win.C1TrueDBGrid.PrintInfo: the grid's print settings.
using System.Drawing.Printing;

namespace C1.Win.C1TrueDBGrid
{
    public class PrintInfo
    {
        public enum MeasurementDeviceEnum { Screen, Printer }

        public MeasurementDeviceEnum MeasurementDevice { get; set; }
        public string MeasurementPrinterName { get; set; }
        public PageSettings PageSettings { get; set; }
    }
}
