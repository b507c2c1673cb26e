using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace ZaltaRio.FP
{
    /// <summary>
    /// Klasa koja sadrzi definiciju artikla u kasi
    /// </summary>
    public class Artikal
    {
        /// <summary>
        /// Kljuc koji se koristi pri programiranju artikala kada se puni rečnik
        /// u klasi Halcom. Nije neophodno popunjavati ovo polje.
        /// </summary>
        public string Key;
        #region Privatni atributi
        private int _sifra;
        private string _naziv;
        private string _stopa;
        private double _cena;
        private double _vrednost;
		private double _zaliha;
		private string _plu;
		private string _jm;
		#endregion
		#region Javni atributi
        
        #region Atributi artikla
        /// <summary>
        /// Stopa poreza na promet artikla
        /// </summary>
        public string Stopa
        {
            get { return _stopa; }
            set 
            {
                _stopa = value;  
            }
        }
        /// <summary>
        /// PDV stopa za slanje na fiskalni stampac
        /// </summary>
        public string Vat
        {
            get
            {
                // The VAT group is computed from Stopa on every read; no VAT value is stored.
                return TarifaToVat(_stopa);
            }
        }

        /// <summary>
        /// Pretvara tarifu iz ZaltaRio-a u VAT za Datecs
        /// </summary>
        /// <param name="tarifa">tarifa ubacena kroz ZaltaRio</param>
        /// <returns>VAT gruoa za slanje na Datecs</returns>
        public static string TarifaToVat(string tarifa)
        {
            // Letters A–F and digits 0–5 both map to VAT groups "0"–"5", so a value that is
            // already converted passes through unchanged. For example, "C" gives "2" and "2" gives
            // "2". Any other input, including null, gives "0".
            string vat = "0";
            switch(tarifa)
            {
                case "A":
                    vat="0";
                     break;
                case "B":
                    vat = "1";
                    break;
                case "C":
                    vat = "2";
                    break;
                case "D":
                    vat = "3";
                    break;
                case "E":
                    vat = "4";
                    break;
                case "F":
                    vat = "5";
                    break;
                case "0":
                    vat = "0";
                    break;
                case "1":
                    vat = "1";
                    break;
                case "2":
                    vat = "2";
                    break;
                case "3":
                    vat = "3";
                    break;
                case "4":
                    vat = "4";
                    break;
                case "5":
                    vat = "5";
                    break;
            }
            return vat;
        }
        /// <summary>
        /// Pretvara VAT u tarifu iz ZaltaRio-a
        /// </summary>
        /// <param name="vat">VAT  na Datecs</param>
        /// <returns>Tarifa za ZaltaRio</returns>
        public static string VatToTarifa(string vat)
        {
            // This is the inverse of TarifaToVat. Both "0"–"5" and "A"–"F" give a letter, e.g. "2"
            // gives "C". Any other input, including null, gives "A", so an unknown value ends up
            // as "A" here and "0" in TarifaToVat.
            string tarifa = "A";
            switch (vat)
            {
                case "0":
                    tarifa = "A";
                    break;
                case "1":
                    tarifa = "B";
                    break;
                case "2":
                    tarifa = "C";
                    break;
                case "3":
                    tarifa = "D";
                    break;
                case "4":
                    tarifa = "E";
                    break;
                case "5":
                    tarifa = "F";
                    break;
                case "A":
                    tarifa = "A";
                    break;
                case "B":
                    tarifa = "B";
                    break;
                case "C":
                    tarifa = "C";
                    break;
                case "D":
                    tarifa = "D";
                    break;
                case "E":
                    tarifa = "E";
                    break;
                case "F":
                    tarifa = "F";
                    break;
            }
            return tarifa;
        }
        /// <summary>
        /// Početna zaliha artikla u kasi
        /// </summary>
        public double Zaliha
        {
            get { return _zaliha; }
            set { _zaliha = value; }
        }
        /// <summary>
        /// Početna cena artikla u kasi
        /// </summary>
        public double Cena
        {
            get { return _cena; }
            set { _cena = value; }
        }
        /// <summary>
        /// Trenutna vrednost u kasi otpočetka rada
        /// </summary>
        public double Vrednost
        {
            get { return _vrednost; }
            set { _vrednost = value; }
        }
        /// <summary>
        /// Naziv artikla u kasi
        /// </summary>
        public string Naziv
        {
            get 
            {
                return _naziv;
            }
            set 
            { 
                 _naziv = value; 
            }
        }
        /// <summary>
        /// Sifra artikla u kasi
        /// </summary>
        public int Sifra
        {
            get { return _sifra; }
            set 
            { 
                _sifra = value;
				// Keeps Plu in step with Sifra, e.g. Sifra = 42 gives Plu "42".
				_plu = _sifra.ToString("0");
            }
        }
		/// <summary>
		/// OPL u AP je PLU iz kase
		/// </summary>
		public string Plu
		{
			get { return _plu; }
			set
			{
				_plu = value;
				// TryParse always assigns its out argument, so a non-numeric PLU such as "A1" sets
				// Sifra to 0 while Plu keeps "A1".
				int.TryParse(_plu, out _sifra);
			}
		}
		/// <summary>
		/// JM artikla
		/// JM u ZaltaRio-u ima vrijednosti 1 do 12
		/// </summary>
		public string JM
		{
			get
			{
				// A null or empty unit is stored back as "0" on first read, so JM never returns
				// null.
				if (string.IsNullOrEmpty(_jm))
					_jm = "0";
				return _jm;
			}
			set { _jm = value; }
		}
		/// <summary>
		/// Jedinica mere pretvorena za ECP 3000
		/// </summary>
		public string JmBest
		{
			get
			{
				int jm = 0;
				string ecpJm = "0";
				if (int.TryParse(JM,
					NumberStyles.Integer, CultureInfo.InvariantCulture, out jm))
				{
					if (jm > 14) ecpJm = "0";
					else ecpJm = jm.ToString(CultureInfo.InvariantCulture);
				}
				else
				{
					// The lower-cased text is written back to _jm, so JM returns it in lower case
					// after this getter has been read. _jm must not be null here; reading JM first
					// stores "0" for a null or empty value.
					_jm = _jm.ToLower();
					switch (_jm)
					{
						// Matching is done on the lower-cased text, and any unit not listed, e.g.
						// "pak", gives "0".
						case "kom":
							ecpJm = "0";
							break;
						case "kg":
							ecpJm = "1";
							break;
						case "g":
							ecpJm = "2";
							break;
						case "t":
							ecpJm = "3";
							break;
						case "l":
							ecpJm = "4";
							break;
						case "dl":
							ecpJm = "5";
							break;
						case "m":
							ecpJm = "6";
							break;
						case "m2":
							ecpJm = "7";
							break;
						case "m3":
							ecpJm = "8";
							break;
						case "h":
							ecpJm = "9";
							break;
						default:
							ecpJm = "0";
							break;
					}
				}
				return ecpJm;
			}
		}
		/// <summary>
		/// Pretvara jedinicu mere iz kase (0-12)  u best jedinicu mere
		/// </summary>
		/// <param name="jm">Jedinice mere prema spisku kase</param>
		/// <returns>Jedinice mere za ECP ECR-a</returns>
		public static string JmToBest(string jm)
		{
			int jmVal = 0;
			string ecpJm = "0";
			if (int.TryParse(jm,
				NumberStyles.Integer, CultureInfo.InvariantCulture, out jmVal))
			{
				if (jmVal > 14) ecpJm = "0";
				else ecpJm = jmVal.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				// Only the local copy is lower-cased, so unlike JmBest this does not change any
				// stored value. jm must not be null here.
				jm = jm.ToLower();
				switch (jm)
				{
					case "kom":
						ecpJm = "0";
						break;
					case "kg":
						ecpJm = "1";
						break;
					case "g":
						ecpJm = "2";
						break;
					case "t":
						ecpJm = "3";
						break;
					case "l":
						ecpJm = "4";
						break;
					case "dl":
						ecpJm = "5";
						break;
					case "m":
						ecpJm = "6";
						break;
					case "m2":
						ecpJm = "7";
						break;
					case "m3":
						ecpJm = "8";
						break;
					case "h":
						ecpJm = "9";
						break;
					default:
						ecpJm = "0";
						break;
				}
			}
			return ecpJm;
		}
        #endregion
        #endregion
        /// <summary>
        /// Pregled artikla
        /// </summary>
        /// <returns>Naziv artikla</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("Artikal u FP: ");
			sb.Append("Plu: ");
			sb.Append(_plu);
			sb.Append(" Naziv: ");
			sb.Append(_naziv);
			sb.Append(" Tarifa: ");
			sb.Append(_stopa);
			sb.Append(" Cijena: ");
			// "n2" formats with the current culture, e.g. 1234.5 gives "1,234.50" under an English
			// culture.
			sb.Append(_cena.ToString("n2"));
			sb.Append(" Zalihe: ");
			sb.Append(_zaliha.ToString("n2"));
            return sb.ToString();
        }
    }
}
