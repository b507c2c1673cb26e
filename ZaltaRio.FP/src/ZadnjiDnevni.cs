/*
 * Record of the last daily closing: a closure string, a total, TaxX, a date and a Porez. TaxA to
 * TaxH have no storage of their own and are read-only views of the current Porez. The constructor
 * creates that Porez, so the views work until Porez is replaced.
 */
namespace ZaltaRio.FP
{
    using System;

    public class ZadnjiDnevni
    {
        private string _Closure;
        private double _Total;
        private double _TaxX;
        private Porez _Porez;
        private DateTime _Datum;

        public ZadnjiDnevni()
        {
            _Porez = new Porez();
        }

        public string Closure { get => _Closure; set => _Closure = value; }

        public double Total { get => _Total; set => _Total = value; }


        /// <summary>
        /// Reads through _Porez, so assigning a different Porez changes all eight values, and
        /// assigning null makes them throw NullReferenceException.
        /// </summary>
        public double TaxA => _Porez.TaxA;

        public double TaxB => _Porez.TaxB;

        public double TaxC => _Porez.TaxC;

        public double TaxD => _Porez.TaxD;

        public double TaxE => _Porez.TaxE;

        public double TaxF => _Porez.TaxF;

        public double TaxG => _Porez.TaxG;

        public double TaxH => _Porez.TaxH;

        public double TaxX { get => _TaxX; set => _TaxX = value; }

        public Porez Porez { get => _Porez; set => _Porez = value; }

        public DateTime Datum { get => _Datum; set => _Datum = value; }
    }
}
