using System;

namespace ZaltaRio.Prenos
{
    public delegate void PorukaHandler(string poruka);

    public delegate void ErrHandler(object sender, Exception e);

    public enum SmerPrenosaEnum { ProdavnicaCentrala, CentralaProdavnica }

    /// <summary>Common base of the transfer jobs: the working connection, store and date, and their events.</summary>
    public class PrenosBase
    {
        public PrenosBase() { }

        public PrenosBase(string konekcija, string konekcijaCentr)
        {
            Konekcija = konekcija;
            KonekcijaCentrala = konekcijaCentr;
        }

        public string Konekcija { get; set; }
        public string KonekcijaCentrala { get; set; }
        public string Objekat { get; set; }
        public DateTime Datum { get; set; } = DateTime.Today;
        public SmerPrenosaEnum SmerPrenosa { get; set; }

        public event PorukaHandler Poruka;
        public event ErrHandler Greska;
        public event EventHandler<PrenosProgressCancelEventArgs> Progres;
        public event EventHandler<PrenosTabelaEventArgs> ZavrsenaTabela;
        public event EventHandler ZavrsenoSifarnici;

        protected void OnPoruka(string poruka) => Poruka?.Invoke(poruka);
        protected void OnGreska(object sender, Exception e) => Greska?.Invoke(sender, e);
        protected void OnProgres(object sender, PrenosProgressCancelEventArgs e) => Progres?.Invoke(sender, e);
        protected void OnZavrsenaTabela(object sender, PrenosTabelaEventArgs e) => ZavrsenaTabela?.Invoke(sender, e);
        protected void OnZavrsenoSifarnici(object sender, EventArgs e) => ZavrsenoSifarnici?.Invoke(sender, e);
    }
}
