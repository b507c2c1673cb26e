/*
 * Plain row holding a number, document, Ikof, amount and date; NotMapped keeps Entity Framework
 * from mapping it to a table.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZaltaRio.Data.ViewModel
{
    [NotMapped]
    public class KasaFpRekapitulacijaIkofa
    {
        public int Broj { get; set; }

        public string Dokument { get; set; }

        public string Ikof { get; set; }

        public decimal Iznos { get; set; }

        public DateTime Datum { get; set; }
    }
}
