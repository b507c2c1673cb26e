using System;
using System.Collections.Generic;

namespace ZaltaRio.Prenos.Data
{
    /// <summary>Stocktake header (table Popis0).</summary>
    public partial class Popis0
    {
        public Popis0()
        {
            Popis1 = new HashSet<Popis1>();
        }

        public int Broj { get; set; }
        public string Dokument { get; set; }
        public DateTime? Datum { get; set; }
        public string Objekat { get; set; }
        public int? Promena { get; set; }
        public int? Protokol { get; set; }
        public bool? Knjizeno { get; set; }
        public decimal? Iznos { get; set; }
        public string Popis { get; set; }
        public byte? Prenet { get; set; }
        public byte? StatusD { get; set; }
        public virtual ICollection<Popis1> Popis1 { get; set; }
    }
}
