/*
 * Plain holder of one string, two double amounts and two int receipt counters, with no logic.
 */
namespace ZaltaRio.FP
{
    public class NaplateUDanu
    {
        public string Zrate { get; set; }

        public double NegTotal { get; set; }

        public double NotPaid { get; set; }

        public int FiscReceipt { get; set; }

        public int AllReceipt { get; set; }
    }
}
