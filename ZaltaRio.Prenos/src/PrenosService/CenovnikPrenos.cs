namespace ZaltaRio.Prenos.PrenosService
{
    using System.Runtime.Serialization;

    /// <summary>A price of one article in a price list.</summary>
    [DataContract(Name = "CenovnikPrenos", Namespace = "http://studiodld.ZaltaRio.Servis")]
    public partial class CenovnikPrenos
    {
        [DataMember] public int Sifra { get; set; }
        [DataMember] public decimal? Cena { get; set; }
        [DataMember] public string CenovnikId { get; set; }
    }
}
