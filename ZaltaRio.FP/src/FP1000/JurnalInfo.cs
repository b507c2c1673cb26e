using System;

namespace ZaltaRio.FP.FP1000
{
    /// <summary>The fiscal journal's state as the printer reports it for command 0x77 "I".</summary>
    public class JurnalInfo
    {
        public string Flag { get; set; }
        public int Total { get; set; }
        public int Used { get; set; }
        public int PrvoZakljucenje { get; set; }
        public int PoslednjeZakljucenje { get; set; }
        public int PrviDokument { get; set; }
        public int PoslednjiDokument { get; set; }

        /// <summary>Reads the reply "Flag,Total,Used,FirstClosure,LastClosure,FirstDocument,LastDocument"; missing fields stay 0.</summary>
        public static JurnalInfo Parse(string odgovor)
        {
            var p = (odgovor ?? "").Split(',');
            int Broj(int i) => i < p.Length && int.TryParse(p[i].Trim(), out var n) ? n : 0;
            return new JurnalInfo
            {
                Flag = p[0].Trim(),
                Total = Broj(1),
                Used = Broj(2),
                PrvoZakljucenje = Broj(3),
                PoslednjeZakljucenje = Broj(4),
                PrviDokument = Broj(5),
                PoslednjiDokument = Broj(6)
            };
        }
    }
}
