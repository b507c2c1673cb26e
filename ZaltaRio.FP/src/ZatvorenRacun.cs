/*
 * Three static strings shared across the process: AllReceipt, FiscReceipt and Greska. Unlike the
 * int counters of the same names in NaplateUDanu, these are text.
 */
namespace ZaltaRio.FP
{
    public class ZatvorenRacun
    {
        public static string AllReceipt { get; set; }
        public static string FiscReceipt { get; set; }
        public static string Greska { get; set; }
    }
}
