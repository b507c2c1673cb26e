namespace ZaltaRio.Prenos.Data
{
    /// <summary>Fiscal receipt item (table KasaFPSt).</summary>
    public partial class KasaFPSt
    {
        public int Broj { get; set; }
        public int RedBroj { get; set; }
    }
}
