/*
 * Holds one row of data in plain settable properties with no logic or validation.
 */
using System;

namespace ZaltaRio.Bof.ViewModel
{
    public class PazariZaDan
    {
        public DateTime? Datum { get; set; }
        public string Objekat { get; set; }
        public decimal? Iznos { get; set; }
        public string Dokument { get; set; }
        public string Partner { get; set; }
        public string Putnik { get; set; }


        /// <summary>
        /// Nullable bytes, so null means unset rather than zero.
        /// </summary>
        public byte? Prenet { get; set; }
        public byte? StatusD { get; set; }
    }
}
