namespace ZaltaRio.Prenos
{
    /// <summary>Totals of a day's register records: amount, and base and tax per rate A to E.</summary>
    public class Rekapitulacija
    {
        public decimal Svega { get; set; }
        public decimal IznosA { get; set; }
        public decimal PorezA { get; set; }
        public decimal IznosB { get; set; }
        public decimal PorezB { get; set; }
        public decimal IznosC { get; set; }
        public decimal PorezC { get; set; }
        public decimal IznosD { get; set; }
        public decimal PorezD { get; set; }
        public decimal IznosE { get; set; }
        public decimal PorezE { get; set; }
        public decimal Doplata { get; set; }
        public decimal Avans { get; set; }
    }
}
