/*
 * Declares a wide record of mostly non-nullable values, including three DateTime members, several
 * byte fields and boolean flags. Implementers also handle it through the inherited column and
 * standard-property members. Because the DateTime members are non-nullable, none of them can be
 * null when unset.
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
    /// Summary description for IIzlaz0
    /// </summary>
    public interface IIzlaz0 : IColumnInfo, IStandardProperties
    {
        #region Data Properties

        int Broj
        {
            get;
            set;
        }

        string Objekat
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
        /// Promena is an int here and in IKasaFP but a Nullable&lt;short&gt; in IPrenosLog. Moving
        /// a value there needs a narrowing cast that cannot carry anything above 32767.
        /// </summary>
        int Promena
        {
            get;
            set;
        }

        DateTime Datum
        {
            get;
            set;
        }

        DateTime Valuta
        {
            get;
            set;
        }

        decimal Iznos
        {
            get;
            set;
        }

        string Partner
        {
            get;
            set;
        }

        int Placanje
        {
            get;
            set;
        }

        bool Placeno
        {
            get;
            set;
        }

        /// <summary>
        /// Operater is Int16 here and short in IKasaFP, which are the same type. IKasaFPSt declares
        /// it as int, so assigning from there needs an explicit cast.
        /// </summary>
        Int16 Operater
        {
            get;
            set;
        }

        int Protokol
        {
            get;
            set;
        }

        bool Knjizeno
        {
            get;
            set;
        }

        decimal Kurs
        {
            get;
            set;
        }

        string SifraValute
        {
            get;
            set;
        }

        /// <summary>
        /// ok is lower-case here as in IKasaFP. Reflection's GetProperty matches names
        /// case-sensitively unless IgnoreCase is passed, so lookups must use this exact spelling.
        /// </summary>
        bool ok
        {
            get;
            set;
        }

        Int16 Smena
        {
            get;
            set;
        }

        string Kasa
        {
            get;
            set;
        }

        string BrojBona
        {
            get;
            set;
        }

        decimal Doplata
        {
            get;
            set;
        }

        string TekstPre
        {
            get;
            set;
        }

        string TekstPosle
        {
            get;
            set;
        }

        string Opis
        {
            get;
            set;
        }

        string NacinOtpreme
        {
            get;
            set;
        }

        string Putnik
        {
            get;
            set;
        }

        DateTime SysDatum
        {
            get;
            set;
        }

        /// <summary>
        /// TipkPDV, TipuPDV, Prenet and StatusD are bytes, so each holds only 0 through 255.
        /// </summary>
        byte TipkPDV
        {
            get;
            set;
        }

        byte TipuPDV
        {
            get;
            set;
        }

        byte Prenet
        {
            get;
            set;
        }

        byte StatusD
        {
            get;
            set;
        }

        bool OtpremnicaRacun
        {
            get;
            set;
        }

        /// <summary>
        /// OtpremnicaRacun and InvoiceFiskType also appear in IKasaFP with the same bool and int
        /// types.
        /// </summary>
        int InvoiceFiskType
        {
            get;
            set;
        }
        #endregion
    }
}
