/*
 * Declares an assembly-internal record of plain values and inherits the column, validation,
 * sorting and dirty-tracking members of IColumnInfo and IStandardProperties. Every value-type
 * member here is non-nullable, so an implementer cannot use null for a missing number or date.
 * Only the string members can be null.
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
    /// Summary description for IArtikliIzlaz
    /// </summary>
    internal interface IArtikliIzlaz : IColumnInfo, IStandardProperties
    {
        #region Data Properties

        
        int Broj
        {
            get;
            set;
        }

        decimal Cena
        {
            get;
            set;
        }

        /// <summary>
        /// Datum is a non-nullable DateTime, unlike the Nullable&lt;DateTime&gt; Datum in
        /// IPrenosLog.
        /// </summary>
        System.DateTime Datum
        {
            get;
            set;
        }

        string Dokument
        {
            get;
            set;
        }

        decimal Iznos
        {
            get;
            set;
        }

        decimal Kolicina
        {
            get;
            set;
        }

        string Partner
        {
            get;
            set;
        }

        /// <summary>
        /// Placanje is an int here, in IIzlaz0 and in IKasaFP, but an Int16 in IRekDanKase. Copying
        /// it there needs an explicit cast, which throws in a checked context for values above
        /// 32767.
        /// </summary>
        int Placanje
        {
            get;
            set;
        }

        decimal Popust
        {
            get;
            set;
        }

        decimal Rabat
        {
            get;
            set;
        }

        int Sifra
        {
            get;
            set;
        }

        decimal Stopa
        {
            get;
            set;
        }

        /// <summary>
        /// Tarifa and TarifaA are both strings. IIzlaz carries only Tarifa and IKasaFPSt only
        /// TarifaA.
        /// </summary>
        string Tarifa
        {
            get;
            set;
        }

        string TarifaA
        {
            get;
            set;
        }
        #endregion

    }
}
