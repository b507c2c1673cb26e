/*
 * A business-partner record. It holds address and contact data, registration numbers, payment
 * terms, classification flags such as Kupac and Dobavljac, and turnover figures. Popust is a float
 * while Limit and the turnover fields are decimal, so arithmetic that mixes them needs a
 * conversion. The constructor is the only behaviour, and it fills in the numeric defaults.
 */
using System;

namespace ZaltaRio.Data
{
    public class Partneri
    {
        public string Partner { get; set; }
        public string NazivFirme { get; set; }
        public string Mesto { get; set; }
        public string BrojPoste { get; set; }
        public string Ulica { get; set; }
        public string Broj { get; set; }
        public string ZiroRacun { get; set; }
        public string Pozivni { get; set; }
        public string Telefon { get; set; }
        public string Fax { get; set; }
        public string Mobilni { get; set; }
        public string EMail { get; set; }
        public string KontaktOsoba { get; set; }
        public string MaticniBroj { get; set; }
        public string RegBr0 { get; set; }
        public short? Rok { get; set; }
        public float? Popust { get; set; }
        public string Izjava { get; set; }
        public DateTime? DatumIzjave { get; set; }
        public string Ugovor { get; set; }
        public int PartnerId { get; set; }
        public string SifDel { get; set; }
        public string Pib { get; set; }
        public string Komerc { get; set; }
        public string Depozit { get; set; }
        public string RegBroj { get; set; }
        public int? Tip { get; set; }
        public string Kategorija { get; set; }
        public string Partner2 { get; set; }
        public bool? Kupac { get; set; }
        public bool? Dobavljac { get; set; }
        public bool? Proizvodjac { get; set; }
        public bool? Poslovnica { get; set; }
        public int? Bonitet { get; set; }
        public decimal? Limit { get; set; }
        public byte? PravoPovrata { get; set; }
        public byte? Karton { get; set; }
        public byte? Garancija { get; set; }
        public string Putnik { get; set; }
        public int? Udaljen { get; set; }
        public string Putnik1 { get; set; }
        public decimal? PrometPg { get; set; }
        public decimal? PlaniraniPromet { get; set; }
        public DateTime? SysDatum { get; set; }
        public string Ruta { get; set; }

        public string KontoK { get; set; }

        public string KontoD { get; set; }

        /// <summary>
        /// Payment term, discount, limit and both turnover figures start at 0. PravoPovrata starts
        /// at 1, while Karton and Garancija start at 0. SysDatum takes the local clock time at
        /// construction, not the time of saving. Kupac, Dobavljac and the other flags stay null.
        /// </summary>
        public Partneri()
        {
            Rok = 0;
            Popust = 0;
            Limit = 0;
            PravoPovrata = 1;
            Karton = 0;
            Garancija = 0;
            PrometPg = 0;
            PlaniraniPromet = 0;
            SysDatum = DateTime.Now;
        }

    }
}
