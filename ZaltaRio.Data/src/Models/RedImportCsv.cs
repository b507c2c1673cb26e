/*
 * Turns one row of an article import, either a delimited text line or seven separate strings, into
 * an article record with price, unit, barcode and tax code normalized. The row constructor splits
 * the line on the static Separator and reads each field at its static position index. Separator
 * and the indexes are static, so they apply to every instance and must be set before rows are
 * parsed. Both constructors then apply the same unit and tax rules, and nearly the same barcode
 * rules.
 */
using System;
using System.Globalization;

namespace ZaltaRio.Data.Models
{
    public class RedImportCsv
    {
        public static char Separator { get; set; } = ';';

        // poziciono odredjivanje polja u separated file
        public static int ArtikalPoz { get; set; } = 0;
        public static int NazivPoz { get; set; } = 1;
        public static int CenaPoz { get; set; } = 2;
        public static int JmPoz { get; set; } = 3;
        public static int BarkodPoz { get; set; } = 4;
        public static int TarifaPoz { get; set; } = 5;
        /// <summary>
        /// Each index must be below the field count of every row, or reading that field throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static int NazivKasaPoz { get; set; } = 6;

        public RedImportCsv() { }

        /// <summary>
        /// Reads fields by the static positions, so the column order of the file is set by those
        /// properties, not by this code.
        /// </summary>
        public RedImportCsv(string red)
        {
            string[] polja = red.Split(Separator);
            Artikal = polja[ArtikalPoz];
            Naziv = polja[NazivPoz];
            // Only '.' is accepted as the decimal point, with no sign or thousands separator, so
            // "12.50" gives 12.50 while "12,50" fails and Cena stays 0.
            if (decimal.TryParse(polja[CenaPoz], System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo, out decimal outCena))
            {
                Cena = outCena;
            }

            Jm = polja[JmPoz];

            // An empty unit becomes "kom" and a longer one is cut to three characters, e.g.
            // "komad" becomes "kom".
            if (string.IsNullOrEmpty(Jm))
                Jm = "kom";
            if (Jm?.Length > 3)
                Jm = Jm.Substring(0, 3);

            string strBarkod = polja[BarkodPoz];
            // A blank barcode leaves Barkod null.
            if (!string.IsNullOrWhiteSpace(strBarkod))
            {
                // A code starting with "28" keeps its first seven characters, e.g. "2801234000123"
                // becomes "2801234"; nine leading zeros mean no barcode.
                if (strBarkod.StartsWith("28"))
                {
                    Barkod = strBarkod.Substring(0, 7);
                }
                else if (strBarkod.StartsWith("000000000"))
                {
                    Barkod = null;
                }
                else if (strBarkod.StartsWith("00000"))
                {
                    // Drops the five leading zeros and keeps the next eight, e.g. "0000012345678"
                    // becomes "12345678"; a shorter code keeps whatever follows the zeros.
                    Barkod = strBarkod.Substring(5, Math.Min(8, strBarkod.Length - 5));
                }
                else
                {
                    Barkod = strBarkod;
                }
            }


            Tarifa = polja[TarifaPoz];

            // Tax codes map to Tarifa "P1", "P2" or "0" plus the letter A, B or C in TarifaA; e.g.
            // "7" gives P2 and B, and any unknown code falls back to P1 and A.
            if (Tarifa == "1" || Tarifa == "A" || Tarifa == "21" || Tarifa == "P1")
            {
                Tarifa = "P1";
                TarifaA = "A";
            }
            else if (Tarifa == "4" || Tarifa == "B" || Tarifa == "7" || Tarifa == "P2")
            {
                Tarifa = "P2";
                TarifaA = "B";
            }
            else if (Tarifa == "0" || Tarifa == "C" || Tarifa == "P0")
            {
                Tarifa = "0";
                TarifaA = "C";
            }
            else
            {
                Tarifa = "P1";
                TarifaA = "A";
            }

            NazivKasa = polja[NazivKasaPoz];
        }

        /// <summary>
        /// Takes fields already separated; unlike the row constructor, commas in the price become
        /// points first, so "12,50" parses as 12.50.
        /// </summary>
        public RedImportCsv(string sifra, string naziv, string cenaPar, string jm, string barkod, string tarifa, string nazivKasa)
        {
            Artikal = sifra;
            Jm = jm;
            Barkod = barkod;
            Tarifa = tarifa;
            Naziv = naziv;
            NazivKasa = nazivKasa;

            cenaPar = cenaPar.Replace(",", ".");
            if (decimal.TryParse(cenaPar, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal cena))
            {
                Cena = cena;
            }

            if (string.IsNullOrEmpty(Jm))
                Jm = "kom";
            if (Jm?.Length > 3)
                Jm = Jm.Substring(0, 3);

            Tarifa = tarifa;
            if (Tarifa == "1" || Tarifa == "A" || Tarifa == "21" || Tarifa == "P1")
            {
                Tarifa = "P1";
                TarifaA = "A";
            }
            else if (Tarifa == "4" || Tarifa == "B" || Tarifa == "7" || Tarifa == "P2")
            {
                Tarifa = "P2";
                TarifaA = "B";
            }
            else if (Tarifa == "0" || Tarifa == "C" || Tarifa == "P0")
            {
                Tarifa = "0";
                TarifaA = "C";
            }
            else
            {
                Tarifa = "P1";
                TarifaA = "A";
            }

            if (!string.IsNullOrWhiteSpace(barkod))
            {
                if (barkod.StartsWith("28"))
                {
                    Barkod = barkod.Substring(0, 7);
                }
                else if (barkod.StartsWith("000000000"))
                {
                    Barkod = null;
                }
                else if (barkod.StartsWith("00000"))
                {
                    Barkod = barkod.Substring(5, 8);
                }
                else
                {
                    Barkod = barkod;
                }
            }

        }

        /// <summary>
        /// Starts at 1, and neither constructor changes it.
        /// </summary>
        public int Kategorija { get; set; } = 1;
        public string Artikal { get; set; }
        public string Naziv { get; set; }
        public decimal Cena { get; set; }
        public string Jm { get; set; }
        public string Barkod { get; set; }
        public string Tarifa { get; set; }
        public string TarifaA { get; set; }
        public string NazivKasa { get; set; }

        /// <summary>
        /// Neither constructor sets Marker or Novi, so both start false.
        /// </summary>
        public bool Marker { get; set; }

        public bool Novi { get; set; }
    }
}
