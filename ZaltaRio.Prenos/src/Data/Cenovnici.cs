using System;

namespace ZaltaRio.Prenos.Data
{
    /// <summary>Price list header (table Cenovnici).</summary>
    public partial class Cenovnici
    {
        public string CenovnikId { get; set; }
        public string Opis { get; set; }
        public bool? Osnovni { get; set; }
        public bool? SaPdv { get; set; }
        public DateTime? Datum { get; set; }
    }
}
