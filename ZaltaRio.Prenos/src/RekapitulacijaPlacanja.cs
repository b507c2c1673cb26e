namespace ZaltaRio.Prenos
{
    /// <summary>Totals of one payment, payment type, store and fiscal invoice type.</summary>
    public class RekapitulacijaPlacanja : Rekapitulacija
    {
        public short Placanje { get; set; }
        public string VrstaPlacanja { get; set; }
        public string Objekat { get; set; }
        public int InvoiceFiskType { get; set; }
    }
}
