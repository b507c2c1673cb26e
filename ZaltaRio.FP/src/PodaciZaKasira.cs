/*
 * Per-cashier counters: a receipt count, then a count (the Br member) and an amount for each of
 * totals, discounts, surcharges and voids, plus the cashier's name.
 */
namespace ZaltaRio.FP
{
    public class PodaciZaKasira
    {
        public int Receipts { get; set; }

        public int TotalBr { get; set; }

        public double Total { get; set; }

        public int DiscountBr { get; set; }

        public double Discount { get; set; }

        public int SurchargeBr { get; set; }

        public double Surcharge { get; set; }

        public int VoidBr { get; set; }

        public double Void { get; set; }

        public string Name { get; set; }
    }
}
