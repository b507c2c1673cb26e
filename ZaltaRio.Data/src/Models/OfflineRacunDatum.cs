/*
 * Pairs a date with a number of offline receipts.
 */
using System;

namespace ZaltaRio.Data.Models
{
    public class OfflineRacunDatum
    {
        public OfflineRacunDatum()
        {

        }



        public DateTime Datum { get; set; }
        public int BrojOfflineRacuna { get; set; }
    }
}
