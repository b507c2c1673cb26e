/*
 * A tariff record that holds account codes for its variants, a phasing flag and two rates.
 */
namespace ZaltaRio.Data
{
    public class Tarife
    {
        public string Tarifa { get; set; }
        public string TarifaA { get; set; }
        public string NazivTarife { get; set; }
        public string KontoR { get; set; }
        public string KontoRMp { get; set; }
        public string KontoRVp { get; set; }
        public string KontoRKom { get; set; }
        public string KontoRPrenet { get; set; }
        public bool Fazni { get; set; }
        /// <summary>
        /// The rates are double here, while TarifeStope uses decimal and TarifeKont uses int.
        /// </summary>
        public double? ZbirnaStopa { get; set; }
        public double? Republicki { get; set; }
        public string ZiroRacunR { get; set; }

        public Tarife()
        {
            Fazni = false;
            ZbirnaStopa = 0;
            Republicki = 0;
        }
    }
}
