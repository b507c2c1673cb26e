using System;
using System.ComponentModel.DataAnnotations;

namespace ZaltaRio.Data
{
    /// <summary>
    /// REZERVACIJE U OBLAKU
    /// </summary>
    public class RezervacijaLimo
    {
        /// <summary>
        /// Id u cloud bazi, koji ce se dostaviti nazad lokalnoj bazi, jer rezervacija se prvo unese u lokalnoj bazi
        /// </summary>

        public virtual Guid Id { get; set; }

        /// <summary>
        /// Id u cloud bazi je rezervacija, koji ce se dostaviti nazad lokalnoj bazi, jer rezervacija se prvo unese u lokalnoj bazi
        /// </summary>
        public virtual int? Broj { get; set; }

        /// <summary>
        /// Broj rezervacije
        /// </summary>
        [MaxLength(20)]
        public virtual string RezervacijaBroj { get; set; }

        /// <summary>
        /// Id rezervacije je broj rezervacije evidentiran na Portalu
        /// </summary>
        [MaxLength(20)]
        public virtual string IdRezervacije { get; set; }


        /// <summary>
        /// Datum rezervacije to je datum normalno prijema
        /// </summary>
        public virtual DateTime Datum { get; set; }

        /// <summary>
        /// Ride start is kept apart from Datum. As a non-nullable DateTime it reads
        /// DateTime.MinValue until set, so check for that before use.
        /// </summary>
        public virtual DateTime PocetakVoznje { get; set; }

        /// <summary>
        /// Izos placanja ove rezervacije
        /// </summary>
        public virtual decimal Iznos { get; set; }


        /// <summary>
        ///  Ime i prezime klijenta
        /// </summary>
        [MaxLength(100)]
        public virtual string KlijentNaziv { get; set; }

        /// <summary>
        /// PIB klijenta lica
        /// </summary>
        [MaxLength(13)]
        public virtual string KlijentPib { get; set; }


        /// <summary>
        /// Relacija prevoza
        /// </summary>
        [MaxLength(150)]
        public virtual string Relacija { get; set; }


        /// <summary>
        /// Vozilo kojim se pruza usluga-treba manuelno da se unese za sada
        /// </summary>
        [MaxLength(100)]
        public virtual string Vozilo { get; set; }


        /// <summary>
        /// Imne i prezime vozca 
        /// </summary>
        [MaxLength(50)]
        public virtual string Vozac { get; set; }

    }
}
