namespace ZaltaRio.FP
{
    /// <summary>
    /// Event data for KasaBlokFP errors: what was being done, the printer's error and the text for
    /// the cashier.
    /// </summary>
    public class KasaBlokCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        public KasaBlokAkcija Akcija { get; set; }

        public FPError fpError { get; set; }

        public string Opis { get; set; }
    }
}
