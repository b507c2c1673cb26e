using ZaltaRio.FP;

namespace ZaltaRio
{
    /// <summary>
    /// The payment of one receipt: its block as it goes to the fiscal printer.
    /// </summary>
    public class Naplata
    {
        public Naplata(KasaBlokFP blok)
        {
            Blok = blok;
        }

        public KasaBlokFP Blok { get; }

        /// <summary>Keeps the block as the last receipt (KasaBlokFP.xml), to be read back by KasaBlokFP.FromXml.</summary>
        public void ToXml()
        {
            Blok.ToXml();
        }
    }
}
