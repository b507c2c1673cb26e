/*
 * Holds the header of a sales document as settable properties and keeps its item rows in the Izlaz
 * collection. The constructor fills that collection with an empty HashSet, so code can add items
 * to a new header without first checking for null. Because it is a set, an item equal to one
 * already in it is not added a second time.
 */
using System;
using System.Collections.Generic;

namespace ZaltaRio.Prenos.Data
{
    /// <summary>Sales document header (table Izlaz0).</summary>
    public partial class Izlaz0
    {
        public Izlaz0()
        {
            // Without this line, Izlaz would be null on a newly built header and the first Add
            // would throw; the public setter can still replace the collection later.
            Izlaz = new HashSet<Izlaz>();
        }

        public int Broj { get; set; }
        public string Objekat { get; set; }
        public string Dokument { get; set; }
        public DateTime? Datum { get; set; }
        public string Partner { get; set; }
        public decimal? Iznos { get; set; }
        public string BrojBona { get; set; }
        public string Kasa { get; set; }
        public short? Operater { get; set; }
        public string Opis { get; set; }
        public int? Promena { get; set; }
        public int? Placanje { get; set; }
        public short? Smena { get; set; }
        public string TekstPosle { get; set; }
        public string TekstPre { get; set; }
        public byte? StatusD { get; set; }
        public string Putnik { get; set; }
        public bool Placeno { get; set; }
        public string Ikof { get; set; }
        public string Jikr { get; set; }
        public decimal? Avans { get; set; }
        /// <summary>
        /// Knjizeno and Placeno are non-nullable, so a new header starts with both set to false
        /// rather than null.
        /// </summary>
        public bool Knjizeno { get; set; }
        public bool? ok { get; set; }
        public byte? Prenet { get; set; }
        public DateTime? SysDatum { get; set; }
        public bool? OtpremnicaRacun { get; set; }
        public DateTime? Valuta { get; set; }
        public decimal? Doplata { get; set; }
        public string BuCode { get; set; }
        public DateTime? DatumFiskal { get; set; }
        public int? InvoiceFiskType { get; set; }
        public string OperaterCode { get; set; }
        public string TcrCode { get; set; }
        public string QrCode { get; set; }
        public int? Protokol { get; set; }
        public byte? TipkPDV { get; set; }
        public byte? TipuPDV { get; set; }
        public virtual ICollection<Izlaz> Izlaz { get; set; }
    }
}
