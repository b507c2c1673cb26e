namespace ZaltaRio.Prenos.Data
{
    /// <summary>Stocktake item (table Popis1).</summary>
    public partial class Popis1
    {
        public int Broj { get; set; }
        public int RedBroj { get; set; }
        public int? Sifra { get; set; }
        public string Artikal { get; set; }
        public string Naziv { get; set; }
        public string Tarifa { get; set; }
        public string Barkod { get; set; }
        public decimal? Kolicina { get; set; }
        public decimal? Cena { get; set; }
        public decimal? Iznos { get; set; }
        public decimal? KKolicina { get; set; }
        public decimal? kIznos { get; set; }
        public int? Protokol { get; set; }
        public string Jm { get; set; }
        public decimal? IznosPoreza { get; set; }
        public decimal? Stopa { get; set; }
        public decimal? KCena { get; set; }
        public string Dobavljac { get; set; }
    }
}
