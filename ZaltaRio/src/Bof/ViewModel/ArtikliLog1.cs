/*
 * Holds one record of item fields in virtual auto-properties with no logic, so a subclass may
 * override any of them.
 */
using ZaltaRio.DataAccess;
using System;

namespace ZaltaRio.Bof.ViewModel
{
    public class ArtikliLog1
    {
        /// <summary>
        /// Datum dosadnog unosa..
        /// </summary>
        public virtual DateTime Datum { get; set; }
        public virtual int Sifra { get; set; }
        public virtual string NazivArtikla { get; set; }
        public virtual string JM { get; set; }
        public virtual string Barkod { get; set; }
        public virtual decimal CenaFP { get; set; }
        public virtual string Unos_L { get; set; }
        /// <summary>
        /// Kept beside Cena with no link between them; nothing here checks or derives either value.
        /// </summary>
        public virtual decimal StaraCena { get; set; }
        public virtual decimal Cena { get; set; }


    }
}
