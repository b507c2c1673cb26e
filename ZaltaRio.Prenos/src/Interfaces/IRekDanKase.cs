/*
 * Declares a record that groups decimals into three lettered sets, IznosA, PorezA and PopustA
 * through the C variants, next to further decimals such as Svega, Iznos2, IznosTr and Avans. It
 * also holds date, string and payment fields and inherits the column and standard-property
 * members.
 */
namespace ZaltaRio.Prenos.Interfaces
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Xml.Serialization;
    using ZaltaRio.Prenos.Tables;
    using ZaltaRio.Util;

    /// <summary>
    /// Summary description for IRekDanKase
    /// </summary>
    public interface IRekDanKase : IColumnInfo, IStandardProperties
    {
        #region Data Properties

        int IDPaz
        {
            get;
            set;
        }

        DateTime Datum
        {
            get;
            set;
        }

        string Objekat
        {
            get;
            set;
        }

        string Kasa
        {
            get;
            set;
        }

        string Partner
        {
            get;
            set;
        }

        string Dokument
        {
            get;
            set;
        }

        /// <summary>
        /// Placanje is an Int16 here but an int in IArtikliIzlaz, IIzlaz0 and IKasaFP. An incoming
        /// 40000 overflows on narrowing: it throws in a checked context and becomes -25536 in an
        /// unchecked one.
        /// </summary>
        Int16 Placanje
        {
            get;
            set;
        }

        /// <summary>
        /// VrstaPlacanja is a string held beside the numeric Placanje, and the contract does
        /// nothing to keep the two consistent.
        /// </summary>
        string VrstaPlacanja
        {
            get;
            set;
        }

        /// <summary>
        /// Kartica is a string here, unlike the decimal Kartica in IKasaFP.
        /// </summary>
        string Kartica
        {
            get;
            set;
        }

        /// <summary>
        /// Each lettered set has its own Iznos, Porez and Popust decimal. IZakljucenja has TaxA
        /// through TaxH but no per-letter Iznos or Popust.
        /// </summary>
        decimal IznosA
        {
            get;
            set;
        }

        decimal PorezA
        {
            get;
            set;
        }

        decimal PopustA
        {
            get;
            set;
        }

        decimal IznosB
        {
            get;
            set;
        }

        decimal PorezB
        {
            get;
            set;
        }

        decimal PopustB
        {
            get;
            set;
        }

        decimal IznosC
        {
            get;
            set;
        }

        decimal PorezC
        {
            get;
            set;
        }

        decimal PopustC
        {
            get;
            set;
        }

        decimal Svega
        {
            get;
            set;
        }

        decimal Iznos2
        {
            get;
            set;
        }

        decimal IznosTr
        {
            get;
            set;
        }

        decimal Avans
        {
            get;
            set;
        }

        int Broj
        {
            get;
            set;
        }
        #endregion
    }
}
