namespace ZaltaRio.FP
{
    using System;
    using log4net;

    /// <summary>
    /// Daily closing (Z report): closure number, day total, totals per tax rate and per payment kind,
    /// and the cashier's figures.
    /// </summary>
    public class DnevniIzvestaj
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DnevniIzvestaj));

        public DnevniIzvestaj()
        {
            Porez = new Porez();
        }

        public string Closure { get; set; }

        public double Total { get; set; }

        public double Gotovina { get; set; }

        public double Cek { get; set; }

        public double Kartice { get; set; }

        public double Kredit { get; set; }

        public Porez Porez { get; set; }

        public DateTime Datum { get; set; }

        public PodaciZaKasira Podacizakasira { get; set; }

        /// <summary>
        /// Writes what the printer gave for the closing to the log.
        /// </summary>
        public void LogujZ(string odgovor)
        {
            log.Info("Z izveštaj: " + odgovor);
        }
    }
}
