using System;

namespace ZaltaRio.Data
{
    /// <summary>
    /// Keeps the Ikof and Jikr codes with receipt number Broj. Datum and Iznos are non-nullable, so
    /// they hold default values until set.
    /// </summary>
    public class RacunIkofRef
    {
        public int Id { get; set; }

        public virtual int Broj { get; set; }

        /// <summary>
        /// The Broj* numbers are optional references, and null means no link.
        /// </summary>
        public virtual int? BrojRacun0 { get; set; }

        public virtual int? BrojRacunU0 { get; set; }

        public virtual int? BrojIzlaz0 { get; set; }

        public virtual int? BrojKasaFp { get; set; }
        public virtual string Ikof { get; set; }
        public virtual string Jikr { get; set; }
        public virtual DateTime Datum { get; set; }
        public virtual decimal Iznos { get; set; }

        /// <summary>
        /// Stranih kljuc na glavu racuna, Broj na glavu racuna, i Broj na ovom racunu moraju da se poklope
        /// IKOF se cuva u ovom racunu. Ikof, treba da se posalje u odgovor na webu servis
        /// </summary>
        public virtual KasaFp KasaFp { get; set; }


    }
}
