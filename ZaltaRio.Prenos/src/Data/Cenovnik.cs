namespace ZaltaRio.Prenos.Data
{
    /// <summary>Price of an article in a price list (table Cenovnik).</summary>
    public partial class Cenovnik
    {
        public int Sifra { get; set; }
        public decimal? Cena { get; set; }
        public string CenovnikId { get; set; }
    }
}
