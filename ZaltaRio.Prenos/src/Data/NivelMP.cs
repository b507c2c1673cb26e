namespace ZaltaRio.Prenos.Data
{
    /// <summary>Retail price levelling item (table NivelMP).</summary>
    public partial class NivelMP
    {
        public int Broj { get; set; }
        public int RedBroj { get; set; }
    }
}
