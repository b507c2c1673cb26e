/*
 * A tariff record with its name, two whole-number rates and several account codes. It has no
 * defaults and no logic.
 */
namespace ZaltaRio.Data
{
    public class TarifeKont
    {
        public string Tarifa { get; set; }
        public string NazivTarife { get; set; }
        public string TarifaA { get; set; }
        public int? ZbirnaStopa { get; set; }
        public int? Republicki { get; set; }
        public string KontoR { get; set; }
        public string KontoRMp { get; set; }
        public string KontoRVp { get; set; }
        public string KontoRPrenet { get; set; }
        public string KontoRKom { get; set; }
    }
}
