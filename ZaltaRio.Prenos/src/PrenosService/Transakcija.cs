namespace ZaltaRio.Prenos.PrenosService
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>One exchange with the central server: what it is about, and its content (SadrzajBin, zipped, possibly one chunk of several).</summary>
    [DataContract(Name = "Transakcija", Namespace = "http://studiodld.ZaltaRio.Servis")]
    public partial class Transakcija
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public int Broj { get; set; }
        [DataMember] public int BrojOriginal { get; set; }
        [DataMember] public string Centar { get; set; }
        [DataMember] public DateTime Datum { get; set; }
        [DataMember] public DateTime DatumPrenosa { get; set; }
        [DataMember] public string Dokument { get; set; }
        [DataMember] public short Promena { get; set; }
        [DataMember] public string RadnaStanica { get; set; }
        [DataMember] public string Sadrzaj { get; set; }
        [DataMember] public byte[] SadrzajBin { get; set; }
        /// <summary>Total length of a chunked content; 0 when not chunked, below 0 when it is fetched by a separate call.</summary>
        [DataMember] public int SadrzajBinPaketSize { get; set; }
        /// <summary>Set on the last chunk.</summary>
        [DataMember] public bool SadrzajBinPaketPoslat { get; set; }
        [DataMember] public byte StatusD { get; set; }
    }
}
