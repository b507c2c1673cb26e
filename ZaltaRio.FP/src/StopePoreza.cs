/*
 * Process-wide tax rates, in percent, for the letters A to H. The rates start from defaults and
 * are replaced as a set by PostaviStope. Izracunaj adds up the tax contained in gross amounts per
 * letter through TaxValue. Stopa returns one letter's rate, and first tries to load rates from the
 * printer when _TaxA is 0. The rates are static fields shared across the process, with no locking.
 */
namespace ZaltaRio.FP
{
    public static class StopePoreza
    {
        /// <summary>
        /// Defaults are A 21, B 7, D 21, E 7, and 0 for C, F, G and H.
        /// </summary>
        private static double _TaxA = 21;
        private static double _TaxB = 7;
        private static double _TaxC = 0;
        private static double _TaxD = 21;
        private static double _TaxE = 7;
        private static double _TaxF = 0;
        private static double _TaxG = 0;
        private static double _TaxH = 0;

        public static double TaxA { get => _TaxA; set => _TaxA = value; }
        public static double TaxB { get => _TaxB; set => _TaxB = value; }
        public static double TaxC { get => _TaxC; set => _TaxC = value; }
        public static double TaxD { get => _TaxD; set => _TaxD = value; }
        public static double TaxE { get => _TaxE; set => _TaxE = value; }
        public static double TaxF { get => _TaxF; set => _TaxF = value; }
        public static double TaxG { get => _TaxG; set => _TaxG = value; }
        public static double TaxH { get => _TaxH; set => _TaxH = value; }

        /// <summary>
        /// Copies all eight rates from the given Porez; a null argument throws.
        /// </summary>
        public static void PostaviStope(Porez por)
        {
            _TaxA = por.TaxA;
            _TaxB = por.TaxB;
            _TaxC = por.TaxC;
            _TaxD = por.TaxD;
            _TaxE = por.TaxE;
            _TaxF = por.TaxF;
            _TaxG = por.TaxG;
            _TaxH = por.TaxH;
        }

        /// <summary>
        /// Pairs each gross amount in the argument with the rate of the same letter and adds up the
        /// tax contained in each.
        /// </summary>
        public static double Izracunaj(Porez porezBrutoIznosi)
        {
            
            double porez = 0;
            porez = porez + TaxValue(porezBrutoIznosi.TaxA, _TaxA);
            porez = porez + TaxValue(porezBrutoIznosi.TaxB, _TaxB);
            porez = porez + TaxValue(porezBrutoIznosi.TaxC, _TaxC);
            porez = porez + TaxValue(porezBrutoIznosi.TaxD, _TaxD);
            porez = porez + TaxValue(porezBrutoIznosi.TaxE, _TaxE);
            porez = porez + TaxValue(porezBrutoIznosi.TaxF, _TaxF);
            porez = porez + TaxValue(porezBrutoIznosi.TaxG, _TaxG);
            porez = porez + TaxValue(porezBrutoIznosi.TaxH, _TaxH);
            return porez;
        }

        /// <summary>
        /// Extracts the tax that is included in a gross amount, working in hundredths. Example:
        /// gross 121 at 21 gives 12100 / 1.21 = 10000 net, so the tax is (12100 - 10000) / 100 =
        /// 21. Gross 10 at 7 gives 1000 / 1.07 = 934.58, which rounds to 935, so the tax is 0.65.
        /// </summary>
        public static double TaxValue(double brutoiznos, double stopa)
        {
            // A zero amount or a zero rate returns 0 straight away.
            if (brutoiznos == 0 || stopa == 0) return 0;
            double ret1 = 0;

            double brIznos = brutoiznos * 100;
            double stopaDec = stopa / 100;
            // Math.Round with no mode uses round-half-to-even, so a net of exactly x.5 hundredths
            // goes to the even neighbour.
            ret1 = System.Math.Round(brIznos / (1 + stopaDec), 0);
            return (brIznos - ret1) / 100;
        }

        public static decimal Stopa(string sTax)
        {
            double x;
            // A zero _TaxA is taken to mean the rates are not loaded. The device class depends on
            // Opcije.TipFp: Fp550 and Fp1000 use Kasa, FiskalniServis and Test use KasaTest, and
            // any other type uses KasaBest. Rates are copied from TrenPorez only when SpremiPort1
            // returns true.
            if(_TaxA == 0)
            {
                IKasa kasa;
                if (Opcije.TipFp == Opcije.TipFpEnum.Fp550 || Opcije.TipFp == Opcije.TipFpEnum.Fp1000)
                {
                    kasa = new Kasa();
                }
                else if(Opcije.TipFp == Opcije.TipFpEnum.FiskalniServis)
                {
                    kasa = new KasaTest();
                }
                else if (Opcije.TipFp == Opcije.TipFpEnum.Test)
                {
                    kasa = new KasaTest();
                }
                else
                {
                    kasa = new KasaBest();
                }
                if (kasa.SpremiPort1())
                {
                    PostaviStope(kasa.TrenPorez());
                }

                kasa.Dispose();
            }

            x = 0;
            switch (sTax)
            {
                // A and B fall back to 17 and 7 when their stored rate is 0. If the device also
                // reports 0 for A, _TaxA stays 0, so every later call opens the device again and
                // still returns 17.
                case "A":
                    x = _TaxA;
                    if (x == 0) x = 17;
                    break;
                case "B":
                    x = _TaxB;
                    if (x == 0) x = 7;
                    break;
                case "C":
                    x = _TaxC;
                    break;
                case "D":
                    x = _TaxD;
                    break;
                case "E":
                    x = _TaxE;
                    break;
                case "F":
                    x = _TaxF;
                    break;
                case "G":
                    x = _TaxG;
                    break;
                case "H":
                    x = _TaxH;
                    break;
                // An unknown letter, or a null one, gives 0.
                default:
                    x = 0;
                    break;
            }

            return (decimal)x;
        }
    }
}
