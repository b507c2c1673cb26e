/*
 * Declares a broad record of numbers, decimal amounts, strings, flags and timestamps, and inherits
 * the column, validation, sorting and dirty-tracking members of IColumnInfo and
 * IStandardProperties. Many members share both name and type with IIzlaz0: Broj, Dokument, Datum,
 * Valuta, Iznos, Placanje, Promena, Partner, Protokol, Knjizeno, ok, Operater, Objekat, Kasa,
 * SysDatum and Opis. The remaining members appear in IIzlaz0 either not at all or, like Kasa in
 * IRekDanKase, with a different type elsewhere.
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
    /// Summary description for IKasaFP
    /// </summary>
    public interface IKasaFP : IColumnInfo, IStandardProperties
    {
        #region Data Properties

        int Broj
        {
            get;
            set;
        }

        string Dokument
        {
            get;
            set;
        }

        System.DateTime Datum
        {
            get;
            set;
        }

        decimal Iznos
        {
            get;
            set;
        }

        decimal IznosPDV
        {
            get;
            set;
        }

        int Placanje
        {
            get;
            set;
        }

        int Promena
        {
            get;
            set;
        }

        string Partner
        {
            get;
            set;
        }

        System.DateTime Valuta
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

        bool ok
        {
            get;
            set;
        }

        short Operater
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

        /// <summary>
        /// Zakljucenje is a short here and in IKasaFPSt but an int in IZakljucenja, so values
        /// coming from there need a narrowing cast.
        /// </summary>
        short Zakljucenje
        {
            get;
            set;
        }

        DateTime SysDatum
        {
            get;
            set;
        }

        decimal Iznos2
        {
            get;
            set;
        }

        /// <summary>
        /// Gotovina, Kartica, Racun and Kredit are separate decimals. The contract itself does not
        /// relate them to Iznos or Iznos2.
        /// </summary>
        decimal Gotovina
        {
            get;
            set;
        }

        /// <summary>
        /// Kartica is a decimal here but a string in IRekDanKase, so copying by name between the
        /// two needs a conversion.
        /// </summary>
        decimal Kartica
        {
            get;
            set;
        }

        decimal Racun
        {
            get;
            set;
        }

        decimal Kredit
        {
            get;
            set;
        }

        string Opis
        {
            get;
            set;
        }

        string Faktura
        {
            get;
            set;
        }

        /// <summary>
        /// ExterniBroj is an int and ExterniPromena a short, whereas Broj and Promena above are
        /// both int. A Promena value above 32767 therefore has no room in ExterniPromena.
        /// </summary>
        int ExterniBroj
        {
            get;
            set;
        }

        short ExterniPromena
        {
            get;
            set;
        }

        /// <summary>
        /// CardID, PosTerminal and BrojRata are shorts, limited to -32768 through 32767.
        /// </summary>
        short CardID
        {
            get;
            set;
        }

        bool PoslatNaFP
        {
            get;
            set;
        }

        bool ZakljucenDan
        {
            get;
            set;
        }

        /// <summary>
        /// LastEditDate and CreationDate are non-nullable DateTime values, matching the pair of the
        /// same names in IKasaFPSt.
        /// </summary>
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

        string BrojKartice
        {
            get;
            set;
        }

        short PosTerminal
        {
            get;
            set;
        }

        bool Zamena
        {
            get;
            set;
        }

        bool Povrat
        {
            get;
            set;
        }

        short BrojRata
        {
            get;
            set;
        }

        decimal PopustNaRacun
        {
            get;
            set;
        }

        bool OtpremnicaRacun
        {
            get;
            set;
        }

        int InvoiceFiskType
        {
            get;
            set;
        }
        #endregion
    }
}
