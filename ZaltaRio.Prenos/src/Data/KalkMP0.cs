using System;
using System.Collections.Generic;

namespace ZaltaRio.Prenos.Data
{
    /// <summary>Retail costing header (table KalkMP0).</summary>
    public partial class KalkMP0
    {
        public KalkMP0()
        {
            KalkMp = new HashSet<KalkMp>();
        }

        public int Broj { get; set; }
        public string Dokument { get; set; }
        public DateTime? Datum { get; set; }
        public string Objekat { get; set; }
        public int? Promena { get; set; }
        public byte? Prenet { get; set; }
        public byte? StatusD { get; set; }
        public virtual ICollection<KalkMp> KalkMp { get; set; }
    }
}
