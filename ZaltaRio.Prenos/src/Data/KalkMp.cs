namespace ZaltaRio.Prenos.Data
{
    /// <summary>Retail costing item (table KalkMp).</summary>
    public partial class KalkMp
    {
        public int Broj { get; set; }
        public int RedBroj { get; set; }
    }
}
