/*
 * Declares a record that shares Broj, RedBroj, Sifra, Kolicina, Cena, Rabat and Stopa with IIzlaz
 * by name and type, and adds Operater, Storno, Kasa, Zakljucenje and two timestamps. Where IIzlaz
 * has Tarifa, this record carries TarifaA instead.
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
    /// Summary description for IKasaFPSt
    /// </summary>
    public interface IKasaFPSt : IColumnInfo, IStandardProperties
    {
        #region Data Properties

        int Broj
        {
            get;
            set;
        }

        int RedBroj
        {
            get;
            set;
        }

        int Sifra
        {
            get;
            set;
        }

        decimal Kolicina
        {
            get;
            set;
        }

        decimal Cena
        {
            get;
            set;
        }

        decimal Rabat
        {
            get;
            set;
        }

        string TarifaA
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
        /// Operater is an int here but Int16 in IIzlaz0 and short in IKasaFP. Copying this value
        /// there requires an explicit cast that cannot carry values above 32767.
        /// </summary>
        int Operater
        {
            get;
            set;
        }

        /// <summary>
        /// Storno is a plain bool, so each instance is either flagged or not, with no unset state.
        /// </summary>
        bool Storno
        {
            get;
            set;
        }

        string Kasa
        {
            get;
            set;
        }

        Int16 Zakljucenje
        {
            get;
            set;
        }

        DateTime LastEditDate
        {
            get;
            set;
        }

        DateTime CreationDate
        {
            get;
            set;
        }
        #endregion
    }
}
