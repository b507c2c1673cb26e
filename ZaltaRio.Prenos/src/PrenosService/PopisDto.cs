/*
 * Carries one stocktake line over the central service's data contract. Broj and RedBroj are plain
 * ints, so they are always sent, as 0 when unset. Every other value is nullable, so a missing
 * quantity, price or code stays distinguishable from zero.
 */
namespace ZaltaRio.Prenos.PrenosService
{
    using System.Runtime.Serialization;

    /// <summary>One item of a stocktake.</summary>
    [DataContract(Name = "PopisDto", Namespace = "http://studiodld.ZaltaRio.Servis")]
    public partial class PopisDto
    {
        [DataMember] public int Broj { get; set; }
        [DataMember] public int RedBroj { get; set; }
        [DataMember] public int? Sifra { get; set; }
        [DataMember] public string Artikal { get; set; }
        [DataMember] public string Naziv { get; set; }
        [DataMember] public string Tarifa { get; set; }
        [DataMember] public string Barkod { get; set; }
        [DataMember] public decimal? Kolicina { get; set; }
        [DataMember] public decimal? Cena { get; set; }
        [DataMember] public decimal? Iznos { get; set; }
        /// <summary>
        /// KKolicina, kIznos and KCena keep their exact casing on the wire, because a DataMember
        /// without a Name uses the property name as it stands; renaming one changes the contract.
        /// </summary>
        [DataMember] public decimal? KKolicina { get; set; }
        [DataMember] public decimal? kIznos { get; set; }
        [DataMember] public int? Protokol { get; set; }
        [DataMember] public string Jm { get; set; }
        [DataMember] public decimal? IznosPoreza { get; set; }
        [DataMember] public decimal? Stopa { get; set; }
        [DataMember] public decimal? KCena { get; set; }
        [DataMember] public string Dobavljac { get; set; }
    }
}
