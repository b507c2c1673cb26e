/*
 * A cash-register closing record for one register (Kasa) in one business unit (Objekat). It holds
 * the grand total and eight lettered slots, A through H, for each of Tax, Osn, Stopa and Porez. It
 * also keeps counts and sums of receipts, discounts, cancellations, articles and sales, and totals
 * per payment method. Separate count, total and tax groups cover orders, offline receipts and
 * advances. Device serial numbers and operator, TCR and business-unit codes complete the record.
 * The constructor is the only behaviour.
 */
using System;

namespace ZaltaRio.Data
{
    public class Zakljucenja
    {
        public int Id { get; set; }
        public string Objekat { get; set; }
        public string Kasa { get; set; }
        public DateTime Datum { get; set; }
        public int Zakljucenje { get; set; }
        public decimal? Total { get; set; }
        /// <summary>
        /// The Tax slots A–H are zeroed in the constructor. The Osn, Stopa and Porez slots of the
        /// same letters are not.
        /// </summary>
        public decimal? TaxA { get; set; }
        public decimal? TaxB { get; set; }
        public decimal? TaxC { get; set; }
        public decimal? TaxD { get; set; }
        public decimal? TaxE { get; set; }
        public decimal? TaxF { get; set; }
        public decimal? TaxG { get; set; }
        public decimal? TaxH { get; set; }
        public decimal? OsnA { get; set; }
        public decimal? OsnB { get; set; }
        public decimal? OsnC { get; set; }
        public decimal? OsnD { get; set; }
        public decimal? OsnE { get; set; }
        public decimal? OsnF { get; set; }
        public decimal? OsnG { get; set; }
        public decimal? OsnH { get; set; }
        public decimal? StopaA { get; set; }
        public decimal? StopaB { get; set; }
        public decimal? StopaC { get; set; }
        public decimal? StopaD { get; set; }
        public decimal? StopaE { get; set; }
        public decimal? StopaF { get; set; }
        public decimal? StopaG { get; set; }
        public decimal? StopaH { get; set; }
        public decimal? PorezA { get; set; }
        public decimal? PorezB { get; set; }
        public decimal? PorezC { get; set; }
        public decimal? PorezD { get; set; }
        public decimal? PorezE { get; set; }
        public decimal? PorezF { get; set; }
        public decimal? PorezG { get; set; }
        public decimal? PorezH { get; set; }
        public string PosSerijskiBroj { get; set; }
        public string PosFm { get; set; }
        public DateTime? SisDatum { get; set; }
        public int? BrRacuna { get; set; }
        public int? BrPopusta { get; set; }
        public decimal? Popusti { get; set; }
        public int? BrStorna { get; set; }
        public decimal? Storna { get; set; }
        public int? BrArtikala { get; set; }
        public int? BrProdaja { get; set; }
        public decimal? Gotovina { get; set; }
        public decimal? Cek { get; set; }
        public decimal? Kartice { get; set; }
        public decimal? Kredit { get; set; }
        public decimal? StornaTax { get; set; }
        public decimal? Depozit { get; set; }
        public decimal? Withdraw { get; set; }
        public int? OrderCount { get; set; }
        public decimal? OrderTotal { get; set; }
        public decimal? OrderTax { get; set; }
        public int? OffLineCount { get; set; }
        public decimal? OffLineTotal { get; set; }
        public decimal? OffLineTax { get; set; }
        public int? AvansCount { get; set; }
        public decimal? AvansTotal { get; set; }
        public decimal? AvansTax { get; set; }
        public string OperaterCode { get; set; }
        public string OperaterName { get; set; }
        public string TcrCode { get; set; }
        public string BusinessUnitCode { get; set; }

        /// <summary>
        /// Objekat and Kasa default to the string "1". The closing number, Total, the Tax slots,
        /// the receipt, discount, cancellation, article and sales counters and the four payment
        /// sums start at 0. The Osn, Stopa and Porez slots, StornaTax, Depozit, Withdraw, the
        /// order, offline and advance groups and SisDatum stay null, so code that adds them up must
        /// handle null.
        /// </summary>
        public Zakljucenja()
        {
            Objekat = "1";
            Kasa = "1";
            Zakljucenje = 0;
            Total = 0;
            TaxA = 0;
            TaxB = 0;
            TaxC = 0;
            TaxD = 0;
            TaxE = 0;
            TaxF = 0;
            TaxG = 0;
            TaxH = 0;
            BrRacuna = 0;
            BrPopusta = 0;
            Popusti = 0;
            BrStorna = 0;
            Storna = 0;
            BrArtikala = 0;
            BrProdaja = 0;
            Gotovina = 0;
            Cek = 0;
            Kartice = 0;
            Kredit = 0;
        }
    }
}
