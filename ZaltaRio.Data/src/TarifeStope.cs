/*
 * A tariff rate valid between optional start and end dates, optionally tied to a country id.
 */
using System;

namespace ZaltaRio.Data
{
    public class TarifeStope
    {
        public int Id { get; set; }
        public string Tarifa { get; set; }
        public string Opis { get; set; }
        public decimal Stopa { get; set; }
        public DateTime? DatumOd { get; set; }
        public DateTime? DatumDo { get; set; }
        public int? DrzavaId { get; set; }
    }
}
