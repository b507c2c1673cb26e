namespace ZaltaRio.Prenos.Data
{
    /// <summary>Tax rate (table Tarife).</summary>
    public partial class Tarife
    {
        public string Tarifa { get; set; }
        public string NazivTarife { get; set; }
        public double? Republicki { get; set; }
        public double? ZbirnaStopa { get; set; }
        public string TarifaA { get; set; }
    }
}
