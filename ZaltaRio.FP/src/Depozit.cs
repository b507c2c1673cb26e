namespace ZaltaRio.FP
{
    using System.Globalization;

    /// <summary>
    /// Cash put into or taken out of the register, with the printer's cash figures.
    /// </summary>
    public class Depozit
    {
        public double Ulaz { get; set; }

        public double Izlaz { get; set; }

        public double CashIn { get; set; }

        public double CashOut { get; set; }

        public double CashSum { get; set; }

        /// <summary>
        /// Reads the printer's cash in/out reply "P,CashSum,CashIn,CashOut" (amounts in hundredths).
        /// </summary>
        public void Parse(string odgovor)
        {
            string[] polja = odgovor.Split(',');
            CashSum = Iznos(polja, 1);
            CashIn = Iznos(polja, 2);
            CashOut = Iznos(polja, 3);
        }

        private static double Iznos(string[] polja, int i)
        {
            double d;
            return i < polja.Length && double.TryParse(polja[i], NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d / 100 : 0;
        }
    }
}
