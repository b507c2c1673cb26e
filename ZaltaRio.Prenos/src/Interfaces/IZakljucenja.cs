/*
 * Declares a record combining string Objekat and Kasa, a Datum and an int Zakljucenje with a
 * decimal Total and eight lettered decimals TaxA through TaxH. It also holds int members prefixed
 * Br and further decimals, and inherits the column and standard-property members.
 */
namespace ZaltaRio.Prenos.Interfaces
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Common;
    using System.Data.SqlClient;
    
    using ZaltaRio.Prenos.Tables;
    using ZaltaRio.Util;
    
    /// <summary>
    /// Summary description for IZakljucenja
    /// </summary>
    public interface IZakljucenja : IColumnInfo, IStandardProperties
    {
        #region Data Properties

        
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

        DateTime Datum
        {
            get;
            set;
        }

        /// <summary>
        /// Zakljucenje is an int here while IKasaFP and IKasaFPSt declare it as a short, so values
        /// above 32767 from this type do not fit there.
        /// </summary>
        int Zakljucenje
        {
            get;
            set;
        }

        decimal Total
        {
            get;
            set;
        }

        /// <summary>
        /// TaxA through TaxH are eight separate decimals. IRekDanKase carries only the A, B and C
        /// letters, so D through H have no counterpart there.
        /// </summary>
        decimal TaxA
        {
            get;
            set;
        }

        decimal TaxB
        {
            get;
            set;
        }

        decimal TaxC
        {
            get;
            set;
        }

        decimal TaxD
        {
            get;
            set;
        }

        decimal TaxE
        {
            get;
            set;
        }

        decimal TaxF
        {
            get;
            set;
        }

        decimal TaxG
        {
            get;
            set;
        }

        decimal TaxH
        {
            get;
            set;
        }

        /// <summary>
        /// PosSerijskiBroj and PosFM are strings, so the contract places no format or length limit
        /// on them.
        /// </summary>
        string PosSerijskiBroj
        {
            get;
            set;
        }

        string PosFM
        {
            get;
            set;
        }

        /// <summary>
        /// SisDatum is a non-nullable DateTime, like Datum above.
        /// </summary>
        DateTime SisDatum
        {
            get;
            set;
        }

        /// <summary>
        /// BrPopusta sits beside the decimal Popusti, and BrStorna beside the decimal Storna. Each
        /// pair is an int and a decimal that the contract leaves independent.
        /// </summary>
        int BrRacuna
        {
            get;
            set;
        }

        int BrPopusta
        {
            get;
            set;
        }

        decimal Popusti
        {
            get;
            set;
        }

        int BrStorna
        {
            get;
            set;
        }

        decimal Storna
        {
            get;
            set;
        }

        int BrArtikala
        {
            get;
            set;
        }

        int BrProdaja
        {
            get;
            set;
        }

        decimal Gotovina
        {
            get;
            set;
        }

        decimal Cek
        {
            get;
            set;
        }

        decimal Kartice
        {
            get;
            set;
        }

        decimal Kredit
        {
            get;
            set;
        }
        #endregion
    }
}
