/*
 * A receipt line entity that holds the stored quantity, unit price, discount percent and tax rate,
 * plus article details that are not mapped and are copied in by SetArtikal. Iznos, Ukupno,
 * IznosPopust and IznosPoreza each call GetTotals afresh, so nothing is cached and a change to
 * Cena, Kolicina, Rabat or Stopa shows up on the next read. IznosBruto computes its value on its
 * own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZaltaRio.Data
{
    public class KasaFpSt
    {

        public virtual int Broj { get; set; }
        public virtual int RedBroj { get; set; }
        public virtual int Sifra { get; set; }
        public virtual Decimal? Kolicina { get; set; }
        public virtual Decimal? Cena { get; set; }
        public virtual Decimal? Rabat { get; set; }
        public virtual string TarifaA { get; set; }
        public virtual Decimal? Stopa { get; set; }
        public virtual int? Operater { get; set; }
        public virtual bool? Storno { get; set; }
        public virtual string Kasa { get; set; }
        public virtual short? Zakljucenje { get; set; }

        public virtual KasaFp KasaFp { get; set; }

        /// <summary>
        /// The defaults give a zero-amount line taxed at 21 percent under TarifaA "A". The line is
        /// not cancelled and has operator 0 and closing 0.
        /// </summary>
        public KasaFpSt()
        {
            Kolicina = 0;
            Cena = 0;
            Rabat = 0;
            TarifaA = "A";
            Stopa = 21;
            Operater = 0;
            Storno = false;
            Zakljucenje = 0;

        }

        [NotMapped]
        public bool Modifikovan { get; set; }

        public virtual string Opis { get; set; }

        [NotMapped]
        public ArtikliFp ArtikliFp { get; set; }

        [NotMapped]
        public int Plu { get; set; }
        [NotMapped]
        public string NazivArtikla { get; set; }
        [NotMapped]
        public string Jm { get; set; }
        [NotMapped]
        public string Barkod { get; set; }

        /// <summary>
        /// The article reference is stored even when it is null. On null, Plu, NazivArtikla, Jm and
        /// Barkod keep whatever values they had before. A missing Plu becomes 0.
        /// </summary>
        public void SetArtikal(ArtikliFp  artikliFp)
        {
            ArtikliFp = artikliFp;

            if (artikliFp == null)
                return;

            Plu = artikliFp.Plu ?? 0;
            NazivArtikla = artikliFp.NazivArtikla;
            Jm = artikliFp.Jm;
            Barkod = artikliFp.Barkod;
        }


        /// <summary>
        /// Ukupno has the same value as Iznos: the discounted line total.
        /// </summary>
        [NotMapped]
        public decimal  Ukupno
        {
            get
            {
                return Iznos;
            }
        }



        private Totals GetTotals()
        {

            Totals totals = new Totals();

            // Any null among Cena, Kolicina and Rabat counts as 0. For example, Cena 100, Kolicina
            // 2 and Rabat 10 give 100 * 2 * 0.9 = 180.0000. Adding 0.0000m keeps at least four
            // decimal places in the result.
            totals.TotalPrice =
                Math.Round(Cena.GetValueOrDefault() * Kolicina.GetValueOrDefault() * (1 - Rabat.GetValueOrDefault() / 100), 4) +
                    0.0000m;

            // This is the tax contained in the gross total, not tax added on top of it. At Stopa
            // 21, 180 * (1 - 1/1.21) rounds to 31.2397, so IznosBezPoreza below becomes 148.7603.
            totals.IznosPoreza = Math.Round(totals.TotalPrice * (1 - (1 / (1 + Stopa.GetValueOrDefault() / 100))),4)+0.0000m;

            totals.IznosBezPoreza = totals.TotalPrice - totals.IznosPoreza+ 0.0000m;

            // The discount is the undiscounted total, rounded to four places, minus TotalPrice.
            // For the example above that is 200 - 180 = 20.
            totals.IznosPopusta = Math.Round(Cena.GetValueOrDefault()*Kolicina.GetValueOrDefault(), 4) - totals.TotalPrice;

            return totals;
        }

        [NotMapped]
        public decimal Iznos
        {
            get { return GetTotals().TotalPrice; }
        }

        [NotMapped]
        public decimal IznosPopust
        {
            get { return GetTotals().IznosPopusta; }
        }

        [NotMapped]
        public decimal IznosPoreza
        {
            get { return GetTotals().IznosPoreza; }
        }

        [NotMapped]
        public decimal IznosBruto
        {
            // This rounds to two places, unlike the four places used in GetTotals, and it ignores
            // Rabat.
            get { return Math.Round(Kolicina.GetValueOrDefault() * Cena.GetValueOrDefault(),2); }
        }

    }
}
