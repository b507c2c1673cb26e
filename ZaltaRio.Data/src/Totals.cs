/*
 * Carries the four amounts that KasaFpSt.GetTotals computes for one receipt line.
 */
namespace ZaltaRio.Data
{
    public class Totals
    {
        public decimal TotalPrice { get; set; }
        public decimal IznosPoreza { get; set; }
        public decimal IznosBezPoreza { get; set; }
        public decimal IznosPopusta { get; set; }
    }
}
