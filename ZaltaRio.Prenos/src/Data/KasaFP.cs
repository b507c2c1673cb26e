/*
 * Holds one fiscal receipt and its items; sending picks receipts that were fiscalized, not yet
 * sent and not cancelled, then sets Poslato from the service's answer.
 */
using System;
using System.Collections.Generic;

namespace ZaltaRio.Prenos.Data
{
    /// <summary>Fiscal receipt (table KasaFP).</summary>
    public partial class KasaFP
    {
        public KasaFP()
        {
            // Starts with an empty item set, so a new receipt can take items before any load.
            KasaFPSt = new HashSet<KasaFPSt>();
        }

        public int Broj { get; set; }
        public string Dokument { get; set; }
        public DateTime? Datum { get; set; }
        public string Objekat { get; set; }
        public int? Promena { get; set; }
        public bool? Poslato { get; set; }
        public bool? PoslatNaFP { get; set; }
        public bool? Stornirano { get; set; }
        public virtual ICollection<KasaFPSt> KasaFPSt { get; set; }
    }
}
