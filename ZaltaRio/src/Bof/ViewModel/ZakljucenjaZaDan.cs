/*
 * Holds one row of data in settable properties without logic; only Datum and Zakljucenje are
 * non-nullable, so they default to DateTime.MinValue and 0 when unset.
 */
using System;

namespace ZaltaRio.Bof.ViewModel
{
    public class ZakljucenjaZaDan
    {
        public DateTime Datum { get; set; }
        public string Objekat { get; set; }
        public string Kasa { get; set; }
        public int Zakljucenje { get; set; }
        /// <summary>
        /// Total and TaxA to TaxC are independent; nothing here sums or cross-checks them.
        /// </summary>
        public decimal? Total { get; set; }
        public decimal? TaxA { get; set; }
        public decimal? TaxB { get; set; }
        public decimal? TaxC { get; set; }
        public int? BrProdaja { get; set; }
        public int? BrRacuna { get; set; }
        public int? BrArtikala { get; set; }
        public string PosFM { get; set; }
        public string PosSerijskiBroj { get; set; }
        public DateTime? SisDatum { get; set; }
        public int? BrStorna { get; set; }
    }
}
