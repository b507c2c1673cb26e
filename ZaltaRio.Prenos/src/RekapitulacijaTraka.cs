/*
 * Plain settable decimal totals from the printer's day closings, all zero until something fills
 * them: a grand total, a tax amount for each rate from A to E, and four further totals.
 */
namespace ZaltaRio.Prenos
{
    /// <summary>Totals of the fiscal printer's day closings.</summary>
    public class RekapitulacijaTraka
    {
        public decimal Total { get; set; }
        public decimal TaxA { get; set; }
        public decimal TaxB { get; set; }
        public decimal TaxC { get; set; }
        public decimal TaxD { get; set; }
        public decimal TaxE { get; set; }
        public decimal Gotovina { get; set; }
        public decimal Kartice { get; set; }
        public decimal Cek { get; set; }
        public decimal Kredit { get; set; }
    }
}
