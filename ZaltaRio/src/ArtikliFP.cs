using System.Globalization;
using ZaltaRio.Data;
using ZaltaRio.FP;

namespace ZaltaRio
{
    /// <summary>
    /// The register's articles on the fiscal printer: the printer the settings choose, and the display
    /// of a free-price article before it is sold.
    /// </summary>
    public class ArtikliFP
    {
        public ArtikliFP(IKasa kasa)
        {
            Kasa1 = kasa;
        }

        public IKasa Kasa1 { get; }

        /// <summary>Set when the printer holds the article under another tariff (TarifaA); the sale then takes the printer's.</summary>
        public bool PogresnaTarifa { get; private set; }

        public string TarifaA { get; private set; }

        /// <summary>The printer driver for Opcije.TipFp: the serial printers, the device's PC program, or none (test).</summary>
        public static IKasa NovaKasa()
        {
            switch (Opcije.TipFp)
            {
                case Opcije.TipFpEnum.Fp550:
                case Opcije.TipFpEnum.Fp1000:
                    return new Kasa();
                case Opcije.TipFpEnum.Best:
                    return new KasaBest();
                default:
                    return new KasaTest();
            }
        }

        /// <summary>
        /// Shows the article's name and its quantity × price on the printer's display. False when the printer
        /// does not hold the article (by its PLU); a tariff that differs from the printer's is noted.
        /// </summary>
        public bool PrikaziNaDisplej(ArtikliFp artikal, double kol, double cena)
        {
            Artikal naFp = Kasa1.ArtikalInfo(artikal.Plu ?? artikal.Sifra);
            if (naFp == null) return false;
            TarifaA = Artikal.VatToTarifa(naFp.Vat);
            PogresnaTarifa = TarifaA != artikal.Tarifa;
            Kasa1.DisplejGore(artikal.NazivArtikla ?? "");
            Kasa1.DisplejDole(string.Format(CultureInfo.InvariantCulture, "{0:0.###} x {1:0.00}", kol, cena));
            return true;
        }
    }
}
