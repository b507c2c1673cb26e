/*
 * Holds one item with quantity, price, percent discount, tax label and rate, and derives its net
 * and gross amounts rounded to four decimals. Both filling constructors replace an empty tax label
 * with "A" and mark the item as not yet sent.
 */
using System;

namespace ZaltaRio.FP
{
    [Serializable]
    public class StavkaFP
    {
        private int _broj;
        private int _redBroj;        
        private int _sifra;
        private decimal _kolicina;
        private decimal _cena;
        private decimal _popust;
        private string _tarifa;
        private decimal _stopa;
        private string _naziv;
        private int _plu;        
        private bool _poslatNaFp;
        private bool _storno;
        private string _jm;

        public int Broj { get { return _broj; } set { _broj = value; } }
        public int RedBroj { get { return _redBroj; } set { _redBroj = value; } }
        public int Sifra { get { return _sifra; } set { _sifra = value; } }
        public decimal Kolicina { get { return _kolicina; } set { _kolicina = value; } }
        public decimal Cena { get { return _cena; } set { _cena = value; } }
        public decimal Popust { get { return _popust; } set { _popust = value; } }
        public string Tarifa { get { return _tarifa; } set { _tarifa = value; } }
        public decimal Stopa { get { return _stopa; } set { _stopa = value; } }
        public string Naziv { get { return _naziv; } set { _naziv = value; } }
        public int Plu { get { return _plu; } set { _plu = value; } }        
        public bool PoslatNaFP { get { return _poslatNaFp; } set { _poslatNaFp = value; } }
        public bool Storno { get { return _storno; } set { _storno = value; } }
        public string JM { get { return _jm; } set { _jm = value; } }

        public decimal Iznos
        {
            get
            {
                // The discount is a percentage, so 2 × 10.5 with 10 off gives 2 × 10.5 × 0.9 =
                // 18.9. Math.Round on decimal rounds midpoints to even. Adding 0.0000m raises the
                // scale to at least four, so the result formats as 18.9000.
                return Math.Round(_kolicina * _cena * (1 - _popust / 100),4) + 0.0000m;
            }
        }

        public decimal IznosBruto
        {
            // Ignores the discount and is not padded to four decimals, so 2 × 10.5 stays 21.0.
            get { return decimal.Round(_kolicina*_cena, 4); }
        }

        public StavkaFP()
        {
        }

        /// <summary>
        /// Name, rate, order number and the storno flag keep their defaults of null, 0, 0 and
        /// false.
        /// </summary>
        public StavkaFP(int broj,int sifra, decimal kol, decimal cena, decimal popust,string tarifa,  int plu, string jm)
        {
            _broj = broj;
            _sifra = sifra;
            _kolicina = kol;
            _cena = cena;
            _popust = popust;
            
            _plu = plu;            
            _jm = jm;
            // Only the empty string is replaced, so a null label stays null.
            _tarifa = tarifa == "" ? "A" : tarifa;
            _poslatNaFp = false;
        }

        public StavkaFP(int broj, int redBroj,int sifra, decimal kol, decimal cena, decimal popust, string tarifa,string naziv, int plu, decimal stopa, bool storno,string jm)
        {
            _broj = broj;
            // Goes through the property, which just stores the field, so it behaves like the
            // direct assignments.
            RedBroj = redBroj;
            _sifra = sifra;
            _kolicina = kol;
            _cena = cena;
            _popust = popust;
            _naziv = naziv;
            _plu = plu;
            _stopa = stopa;
            _storno = storno;
            _jm = jm;
            _tarifa = tarifa == "" ? "A" : tarifa;
            _poslatNaFp = false;
        }
    }
}
