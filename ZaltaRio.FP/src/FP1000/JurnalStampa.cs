using System;

namespace ZaltaRio.FP.FP1000
{
    /// <summary>
    /// The range of the fiscal journal (command 0x77) to print or read: by dates, or by closure and document
    /// numbers. Komanda is the command's data for printing ("P..."); reading sends it with "R" in front instead.
    /// </summary>
    public class JurnalStampa
    {
        public DateTime DatumOd { get; set; } = DateTime.Today;
        public DateTime DatumDo { get; set; } = DateTime.Today;
        public int Zakljucenje { get; set; }
        public int DokumentOd { get; set; }
        public int DokumentDo { get; set; }
        public bool Datumi { get; set; } = true;
        public bool Kondenzovano { get; set; }

        /// <summary>"PD" + from,to dates (ddMMyy) or "PZ" + closure,first document,last document; ",C" for condensed.</summary>
        public string Komanda
        {
            get
            {
                var opseg = Datumi ? "D" + DatumOd.ToString("ddMMyy") + "," + DatumDo.ToString("ddMMyy")
                                   : "Z" + Zakljucenje + "," + DokumentOd + "," + DokumentDo;
                return "P" + opseg + (Kondenzovano ? ",C" : "");
            }
        }
    }
}
