/*
 * Plain row holding a number and the decimals Osnovica, Stopa, IznosPoreza and Iznos; NotMapped
 * keeps Entity Framework from creating a table for it.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ZaltaRio.Data.ViewModel
{
    [NotMapped]
    public class KasaFpRekapitulacijaPoreza
    {
        public int Broj { get; set; }

        public decimal Osnovica { get; set; }

        public decimal Stopa { get; set; }

        public decimal IznosPoreza { get; set; }

        public decimal Iznos { get; set; }
    }
}
