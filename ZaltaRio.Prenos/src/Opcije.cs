namespace ZaltaRio.Prenos
{
    /// <summary>Process-wide settings of the transfer library, set by the caller before use.</summary>
    public static class Opcije
    {
        public static string Konekcija { get; set; }
        public static string KonekcijaCentrala { get; set; }
        public static string Objekat { get; set; }
        /// <summary>Price list ID to receive; "0" receives none.</summary>
        public static string Cenovnik { get; set; } = "0";
        /// <summary>Whether new articles take the fiscal printer PLU sent by the central server.</summary>
        public static bool PrijemPluFP { get; set; }
        /// <summary>Whether sending the day's sales also sends the fiscal receipts.</summary>
        public static bool SlanjeKasaFP { get; set; }
    }
}
