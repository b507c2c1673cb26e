/*
 * Carries a stocktake header over the central service's data contract, with its items in Stavke,
 * so a header and one batch of its lines travel as a single message.
 */
namespace ZaltaRio.Prenos.PrenosService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>A stocktake header with a batch of its items.</summary>
    [DataContract(Name = "Popis0Dto", Namespace = "http://studiodld.ZaltaRio.Servis")]
    public partial class Popis0Dto
    {
        [DataMember] public int Broj { get; set; }
        [DataMember] public string Dokument { get; set; }
        [DataMember] public DateTime? Datum { get; set; }
        [DataMember] public string Objekat { get; set; }
        /// <summary>
        /// The nullable members go out as nil when unset, so a receiver can tell a missing value
        /// from 0 or false.
        /// </summary>
        [DataMember] public int? Promena { get; set; }
        [DataMember] public int? Protokol { get; set; }
        [DataMember] public bool? Knjizeno { get; set; }
        [DataMember] public decimal? Iznos { get; set; }
        [DataMember] public string Popis { get; set; }
        [DataMember] public byte? Prenet { get; set; }
        [DataMember] public byte? StatusD { get; set; }
        /// <summary>
        /// A member absent from the incoming message leaves Stavke null rather than an empty list.
        /// </summary>
        [DataMember] public List<PopisDto> Stavke { get; set; }
    }
}
