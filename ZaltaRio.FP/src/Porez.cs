/*
 * Holds eight amounts A to H, one for each tax letter, filled either from a double array starting
 * at an offset or from a string array of fixed-point numbers. The string overload parses eight
 * entries, divides each by Decimala, and passes the resulting eight values to the double overload
 * at offset 0. The double overload copies eight consecutive slots into the fields.
 */
namespace ZaltaRio.FP
{
    using System;
    using System.Globalization;

    public class Porez
    {
        private double _taxA;
        private double _taxB;
        private double _taxC;
        private double _taxD;
        private double _taxE;
        private double _taxF;
        private double _taxG;
        private double _taxH;
        private double _decimala = 100;

        public void SetPorez(double[] iznosi, int pozicija)
        {
            if (iznosi == null)
            {
                iznosi = new double[] { };
            }

            // A short array is padded with zeros so that missing slots read as 0 instead of
            // throwing. Example: 5 elements with pozicija 1 have upper bound 4, which is less than
            // 8, so the array is resized to 9; A to D take elements 1 to 4 and E to H are 0.
            // Resize replaces only the local reference, so the caller's array is not changed.
            if (iznosi.GetUpperBound(0) < pozicija + 7)
            {
                System.Array.Resize(ref iznosi, pozicija + 8);
            }

            try
            {
                _taxA = iznosi[pozicija];
                _taxB = iznosi[pozicija + 1];
                _taxC = iznosi[pozicija + 2];
                _taxD = iznosi[pozicija + 3];
                _taxE = iznosi[pozicija + 4];
                _taxF = iznosi[pozicija + 5];
                _taxG = iznosi[pozicija + 6];
                _taxH = iznosi[pozicija + 7];
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Needs at least pozicija+8 elements once it has more than three, because this overload
        /// does no padding and indexes each slot directly; a null array throws at GetUpperBound.
        /// </summary>
        public void SetPorez(string[] strIznosi, int pozicija)
        {
            double[] o = new double[] { };
            int iBoundO = strIznosi.GetUpperBound(0);
            System.Array.Resize(ref o, 8);

            // An array of three or fewer elements (upper bound 2 or less) sets all eight amounts
            // to 0.
            if (iBoundO <= 2)
            {
                SetPorez(o, 0);

                return;
            }

            for (int i = pozicija; i < (pozicija + 8); i++)
            {
                string sStopa = strIznosi[i];

                double sStopaD;
                try
                {
                    // Parses with "." as the decimal separator and no group separator, whatever
                    // the current culture; text that fails to parse counts as 0.
                    NumberFormatInfo MyNumberFormat = new NumberFormatInfo();
                    MyNumberFormat.NumberDecimalSeparator = ".";
                    MyNumberFormat.NumberGroupSeparator = "";
                    sStopaD = Convert.ToDouble(sStopa, MyNumberFormat);
                }
                catch (Exception e)
                {
                    sStopaD = 0;
                }

                // With the default Decimala of 100, "1250" becomes 12.5.
                o[i - pozicija] = sStopaD / _decimala;
            }

            SetPorez(o, 0);
        }

        /// <summary>
        /// Divisor used only by the string overload, so it must be set before that overload is
        /// called.
        /// </summary>
        public double Decimala { get => _decimala; set => _decimala = value; }

        public double TaxA
        {
            get => _taxA;
            set => _taxA = value;
        }

        public double TaxB
        {
            get => _taxB;
            set => _taxB = value;
        }

        public double TaxC
        {
            get => _taxC;
            set => _taxC = value;
        }

        public double TaxD
        {
            get => _taxD;
            set => _taxD = value;
        }

        public double TaxE
        {
            get => _taxE;
            set => _taxE = value;
        }

        public double TaxF
        {
            get => _taxF;
            set => _taxF = value;
        }

        public double TaxG
        {
            get => _taxG;
            set => _taxG = value;
        }

        public double TaxH
        {
            get => _taxH;
            set => _taxH = value;
        }

        public double TaxSum
        {
            get => _taxA + _taxB + _taxC + TaxD + TaxE + TaxF + TaxG + TaxH;
        }
    }
}
