using ZaltaRio.Data;
using ZaltaRio.FP;

namespace ZaltaRio
{
    public static class KasaBlokA
    {
        /// <summary>Writes what the printer gave the block (its receipt number, date, amounts, tax) into the receipt, now sent.</summary>
        public static void BlokUKasaA(this KasaBlokFP blok, KasaFp racun)
        {
            racun.Dokument = blok.Dokument;
            racun.Datum = blok.Datum;
            racun.Placanje = blok.Placanje;
            racun.Promena = blok.Promena;
            racun.Gotovina = blok.Gotovina;
            racun.Kartica = blok.Kartica;
            racun.Racun = blok.Racun;
            racun.Kredit = blok.Kredit;
            racun.CardId = blok.CardID;
            racun.Iznos = blok.Iznos;
            racun.IznosPdv = blok.IznosPDV;
            racun.PoslatNaFp = true;
        }
    }
}
