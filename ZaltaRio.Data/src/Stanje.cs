/*
 * The stock position of one article (Sifra) in one business unit (Objekat). It holds quantities on
 * hand and reserved, several prices, values and minimum and maximum stock levels.
 */
namespace ZaltaRio.Data
{
    public class Stanje
    {

        public string Objekat { get; set; }
        public int Sifra { get; set; }
        public decimal? Zalihe { get; set; }
        public decimal? Rezervacija { get; set; }
        public decimal? Cena { get; set; }
        public decimal? MpCena { get; set; }
        public decimal? NabCena { get; set; }
        public bool? Komision { get; set; }
        public decimal? CenaBod { get; set; }
        public string Dobavljac { get; set; }
        public decimal? FakturnaCena { get; set; }
        public decimal? Vrednost { get; set; }
        public decimal? NabavnaVrednost { get; set; }
        public decimal? MinZalihe { get; set; }
        public decimal? MaxZalihe { get; set; }

        /// <summary>
        /// Every numeric field starts at 0 and Komision starts false, so sums over new rows need no
        /// null checks. CenaBod, Dobavljac and Objekat stay null.
        /// </summary>
        public Stanje()
        {
            Sifra = 0;
            Zalihe = 0;
            Rezervacija = 0;
            Cena = 0;
            MpCena = 0;
            NabCena = 0;
            Komision = false;
            FakturnaCena = 0;
            Vrednost = 0;
            NabavnaVrednost = 0;
            MinZalihe = 0;
            MaxZalihe = 0;
        }
    }
}
