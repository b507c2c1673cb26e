/*
 * Splits one payment across tender kinds and holds a one-letter code for four of them. Ukupno adds
 * Kes, Kredit, Kartica, Cek, Vaucer and Avans but leaves Ostalo out. The codes default to P
 * (cash), C (cheque), D (card) and N (credit) and can be changed through their properties.
 */
namespace ZaltaRio.FP
{
    public class Placanje
    {
        private string _paidKes = "P";
        private string _paidCek = "C";
        private string _paidKartica = "D";
        private string _paidKredit = "N";

        public double Ukupno { get => Kes + Kredit + Kartica + Cek + Vaucer + Avans; }

        public double Kes { get; set; }

        public double Kartica { get; set; }

        public double Cek { get; set; }

        public double Vaucer { get; set; }

        public double Ostalo { get; set; }

        public double Kredit { get; set; }

        public double Avans { get; set; }

        public string PaidKes { get => _paidKes; set => _paidKes = value; }
        public string PaidCek { get => _paidCek; set => _paidCek = value; }
        public string PaidKartica { get => _paidKartica; set => _paidKartica = value; }
        public string PaidKredit { get => _paidKredit; set => _paidKredit = value; }
    }
}
