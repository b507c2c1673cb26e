using System;

namespace ZaltaRio.Prenos.Data
{
    /// <summary>Transfer log entry (table PrenosLog).</summary>
    public partial class PrenosLog : ZaltaRio.Prenos.IPrenosLog
    {
        public int Id { get; set; }
        public string Dokument { get; set; }
        public DateTime? Datum { get; set; }
        public string Centar { get; set; }
        public int? Broj { get; set; }
        public int? BrojOriginal { get; set; }
        public byte? StatusD { get; set; }
        public short? Promena { get; set; }
        public string RadnaStanica { get; set; }
        public DateTime? DatumPrenosa { get; set; }
        public string Sadrzaj { get; set; }
        public byte[] SadrzajBin { get; set; }
    }
}
