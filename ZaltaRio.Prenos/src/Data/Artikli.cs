namespace ZaltaRio.Prenos.Data
{
    /// <summary>Article (table Artikli).</summary>
    public partial class Artikli
    {
        public string Artikal { get; set; }
        public int Sifra { get; set; }
        public string Barkod { get; set; }
        public string NazivArtikla { get; set; }
        public string JM { get; set; }
        public string Tarifa { get; set; }
        public decimal? Cena { get; set; }
        public bool? Decimale { get; set; }
        public bool? SlobodnaCena { get; set; }
        public string Dobavljac { get; set; }
        public string SifraKodDobavljaca { get; set; }
        public int? Tip { get; set; }
        public int? Grupa { get; set; }
        public int? Kategorija { get; set; }
        public string Zemlja { get; set; }
        public string ZemljaUvoza { get; set; }
        public short? Grama { get; set; }
        public string Velicina { get; set; }
        public string Boja { get; set; }
        public int? BrendID { get; set; }
        public int? SezonaID { get; set; }
        public int? KolekcijaID { get; set; }
        public decimal? MPCena { get; set; }
        public decimal? Rabat { get; set; }
        public decimal? NabCena { get; set; }
        public decimal? FakCena { get; set; }
        public string ProizvodjacIme { get; set; }
        public string Proizvodjac { get; set; }
        public int PluFP { get; set; }
    }
}
