/*
 * A business-unit record. It holds the unit's name, account and ledger string codes, and flags
 * that switch record books on or off. Each discount and realization code also has variants with
 * the suffixes Ns, 0, Ex and F. Only the constructor adds behaviour: it sets the defaults for the
 * typed fields.
 */
namespace ZaltaRio.Data
{
    public class Objekat
    {
        public string Objekat_ { get; set; }
        public string Naziv { get; set; }
        public string Racunopolagac { get; set; }
        public string Konto { get; set; }
        public int? TipCene { get; set; }
        public string Ruc { get; set; }
        public string Trosak { get; set; }
        public string Realizac { get; set; }
        public string Preuz9 { get; set; }
        public string Np { get; set; }
        public bool Kartice { get; set; }
        public bool KnjigaPk { get; set; }
        public bool KnjigaTk { get; set; }
        public bool KnjigaRashoda { get; set; }
        public bool KnjigaPrihoda { get; set; }
        public int? Tip { get; set; }
        public bool Komision { get; set; }
        public string RucF { get; set; }
        public string RealizacF { get; set; }
        public string PrCentar { get; set; }
        public string CMag { get; set; }
        public bool? Hotel { get; set; }
        public string AnalitikaP { get; set; }
        public string CenovnikId { get; set; }
        public string RealizacijaNs { get; set; }
        public string Realizacija0 { get; set; }
        public string Rabat { get; set; }
        public string RabatNs { get; set; }
        public string Rabat0 { get; set; }
        public string RabatEx { get; set; }
        public string RabatExNs { get; set; }
        public string RabatEx0 { get; set; }

        /// <summary>
        /// Every book flag starts off, as do Komision and Hotel. TipCene starts at 0 and Tip starts
        /// at 2. All string codes stay null.
        /// </summary>
        public Objekat()
        {
            TipCene = 0;
            Kartice = false;
            KnjigaPk = false;
            KnjigaTk = false;
            KnjigaRashoda = false;
            KnjigaPrihoda = false;
            Tip = 2;
            Komision = false;
            Hotel = false;
        }
    }
}
