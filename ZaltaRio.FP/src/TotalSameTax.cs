/*
 * Holds a tax rate with its total and discount as plain settable values.
 */
namespace ZaltaRio.FP
{
    public class TotalSameTax 
    {
        public decimal TaxRate { get; set; }
        public decimal Total { get; set; }
        public decimal Discount { get; set; }

        public TotalSameTax() { }
    }
}
