using System;

namespace ZaltaRio.Prenos.Data
{
    /// <summary>Fiscal day closing (table Zakljucenja).</summary>
    public partial class Zakljucenja
    {
        public int Id { get; set; }
        public string Objekat { get; set; }
        public DateTime Datum { get; set; }
        public decimal? Total { get; set; }
        public decimal? TaxA { get; set; }
        public decimal? TaxB { get; set; }
        public decimal? TaxC { get; set; }
        public decimal? TaxD { get; set; }
        public decimal? TaxE { get; set; }
        public decimal? Gotovina { get; set; }
        public decimal? Kartice { get; set; }
        public decimal? Cek { get; set; }
        public decimal? Kredit { get; set; }
    }
}
