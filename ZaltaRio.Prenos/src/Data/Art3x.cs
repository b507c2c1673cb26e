namespace ZaltaRio.Prenos.Data
{
    /// <summary>Barcode of an article (table Art3x).</summary>
    public partial class Art3x
    {
        public string ID { get; set; }
        public string Bar_code { get; set; }
        public string ID_drugi { get; set; }
        public string plu_naziv { get; set; }
    }
}
