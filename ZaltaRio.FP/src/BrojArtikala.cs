namespace ZaltaRio.FP
{
    /// <summary>
    ///Klasa koja sadrzi definiciju ukupnog broja artikala u kasi
    /// </summary>
    public class BrojArtikala
    {
        #region Atributi klase
        /// <summary>
        /// Broj artikala u kasi
        /// </summary>
        public int BrojArt
        {
            get;
            set;
        }

        /// <summary>
        /// Maksimalna duzina naziva artikla u kasi
        /// </summary>
        public byte MaxDuzina
        {
            get { return _maxDuzina; }
            set { _maxDuzina = value; }
        }
        /// <summary>
        /// The default maximum name length is 25, and the byte type limits any setting to 255.
        /// </summary>
        private byte _maxDuzina=25;
        /// <summary>
        /// Maksimalna vrednost PLU-a u kasi (u kasi na koju se nadovezuje)
        /// </summary>
        public int MaxPLU
        {
            get { return _maxPlu; }
            set { _maxPlu = value; }
        }
        /// <summary>
        /// The default maximum PLU is 65000 until another value is set.
        /// </summary>
        private int _maxPlu = 65000;
        #endregion

        #region Konstruktori
        /// <summary>
        /// Konstruktor
        /// </summary>
        public BrojArtikala()
        {
            BrojArt = 0;
        }
        #endregion
    }
}
