namespace ZaltaRio.Prenos.Data
{
    /// <summary>Article category (table Kategorije).</summary>
    public partial class Kategorije
    {
        public int Nivo { get; set; }
        public int Kategorija { get; set; }
        public string Ime { get; set; }
    }
}
