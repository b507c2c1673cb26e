namespace ZaltaRio.Prenos.Data
{
    /// <summary>Business partner (table Partneri).</summary>
    public partial class Partneri
    {
        public string Partner { get; set; }
        public string NazivFirme { get; set; }
        public string PIB { get; set; }
        public string Ulica { get; set; }
        public string RegBroj { get; set; }
        public int? Bonitet { get; set; }
        public short? Rok { get; set; }
    }
}
