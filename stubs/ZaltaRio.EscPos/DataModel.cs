// Stand-in for the ZaltaRio.EscPos library, which is not in this repository: the data model of the
// Z/period report that the data layer (KasaUow.GetReportPeriod, GetReportFromZakljucenja) fills.
using System.Collections.Generic;

namespace ZaltaRio.EscPos.DataModel
{
    public class ZReport
    {
        public decimal TotalSales { get; set; }
        public decimal Tax { get; set; }
        public decimal TotalNetSales { get; set; }
        public List<TaxReport> TaxReport { get; set; } = new List<TaxReport>();
        public DiscountReport DiscountReport { get; set; }
        public List<PaymentReport> Payments { get; set; } = new List<PaymentReport>();
        public int CorectiveCount { get; set; }
        public decimal? CorectiveTotal { get; set; }
        public decimal? CorectiveTax { get; set; }
        public int OffLineCount { get; set; }
        public decimal? OffLineTotal { get; set; }
        public decimal? OffLineTax { get; set; }
        public int AvansCount { get; set; }
        public decimal? AvansTotal { get; set; }
        public decimal? AvansTax { get; set; }
    }

    public class TaxReport
    {
        public string TaxName { get; set; }
        public decimal TaxRate { get; set; }
        public decimal Total { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TaxBase { get; set; }
    }

    /// <summary>Tax of one receipt and one tax letter, before it is summed into TaxReport.</summary>
    public class TaxReportBroj
    {
        public int Broj { get; set; }
        public string TaxName { get; set; }
        public decimal TaxRate { get; set; }
        public decimal Total { get; set; }
        public decimal TaxAmount { get; set; }
    }

    public class PaymentReport
    {
        public string Payment { get; set; }
        public decimal Amount { get; set; }
        public bool Cash { get; set; }
        public int PaymentInt { get; set; }
    }

    public class DiscountReport
    {
        public decimal Quantity { get; set; }
        public decimal Total { get; set; }
    }
}
