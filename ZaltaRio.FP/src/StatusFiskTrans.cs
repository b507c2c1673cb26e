/*
 * Holds a string open-state flag that starts at "0", an item count, an amount and a tender value;
 * the constructor sets the numeric values to 0.
 */
namespace ZaltaRio.FP
{
    public class StatusFiskTrans
    {
        public StatusFiskTrans()
        {
            Otvoren = "0";
            Tender = 0;
            Amount = 0;
            Tender = 0;
        }

        public string Otvoren { get; set; }

        public int Items { get; set; }

        public double Amount { get; set; }

        public double Tender { get; set; }
    }
}
