using System;
using System.ComponentModel.DataAnnotations;

namespace ZaltaRio.Data
{
    /// <summary>
    /// Local reservation record that pairs with RezervacijaLimo, whose Guid Id is stored in
    /// RezervacijaId.
    /// </summary>
    public class Rezervacija
    {
        public virtual int Id { get; set; }
        public virtual int Broj { get; set; }

        /// <summary>
        ///Id u cloud bazi, koji ce se dostaviti nazad lokalnoj bazi, jer rezervacija se prvo unese u POS lokalnoj bazi
        /// </summary>
        public virtual Guid RezervacijaId { get; set; }

        /// <summary>
        /// Broj rezervacije
        /// </summary>
        [MaxLength(20)]
        public virtual string RezervacijaBroj { get; set; }

        /// <summary>
        /// Id ugovora je broj evidentirane rezervacije
        /// </summary>
        [MaxLength(20)]
        public virtual string IdRezervacije { get; set; }


        /// <summary>
        /// Datum rezervacije to je datum normalno prijema
        /// </summary>
        public virtual DateTime Datum { get; set; }

        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue until set.
        /// </summary>
        public virtual DateTime PocetakVoznje { get; set; }



        /// <summary>
        /// Izos placanja ove rezervacije
        /// </summary>
        public virtual decimal Iznos { get; set; }


        /// <summary>
        ///  Ime ipreziem lica
        /// </summary>
        [MaxLength(100)]
        public virtual string KlijentNaziv { get; set; }

        /// <summary>
        /// PIB otpremnog lica
        /// </summary>
        [MaxLength(13)]
        public virtual string KlijentPib { get; set; }


        /// <summary>
        /// These lengths equal those in RezervacijaLimo, so values copy between the two without
        /// truncation. Keep them in step.
        /// </summary>
        [MaxLength(150)]
        public virtual string Relacija { get; set; }


        [MaxLength(100)]
        public virtual string Vozilo { get; set; }


        [MaxLength(50)]
        public virtual string Vozac { get; set; }






        /// <summary>
        /// Stranih kljuc na glavu racuna, Broj na glavu racunar, Broj na ovom racunu mora da se poklope
        /// </summary>
        public virtual KasaFp KasaFp { get; set; }

    }
}
