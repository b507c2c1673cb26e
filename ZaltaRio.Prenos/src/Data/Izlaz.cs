/*
 * Holds one item row of a sales document as plain settable properties with no logic of its own.
 * The class is partial, so other declarations may add members.
 */
namespace ZaltaRio.Prenos.Data
{
    /// <summary>Sales document item (table Izlaz).</summary>
    public partial class Izlaz
    {
        public int Broj { get; set; }
        public int RedBroj { get; set; }
        public int? Sifra { get; set; }
        public decimal? Kolicina { get; set; }
        public decimal? Cena { get; set; }
        public decimal? Rabat { get; set; }
        public string Tarifa { get; set; }
        public bool? OKup { get; set; }
        public string Opis { get; set; }
        public decimal? Stopa { get; set; }
        public decimal? Iznos { get; set; }
        public bool? Porez { get; set; }
        public int? Protokol { get; set; }
        /// <summary>
        /// Knjizeno, Broj and RedBroj are the only value-type properties without a nullable marker,
        /// so a new item starts with Knjizeno false, not null.
        /// </summary>
        public bool Knjizeno { get; set; }
        public decimal? NabCena { get; set; }
        public int? Operater { get; set; }
    }
}
