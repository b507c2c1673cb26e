/*
 * Declares a record of int, decimal, bool and string members, Broj and RedBroj among them.
 * Implementers also handle it through the inherited IColumnInfo and IStandardProperties members.
 */
namespace ZaltaRio.Prenos.Interfaces
{
    /// <summary>
    /// Summary description for IIzlaz
    /// </summary>
    public interface IIzlaz : IColumnInfo, IStandardProperties
    {
        #region Data Properties

        
        int Broj
        {
            get;
            set;
        }

        /// <summary>
        /// RedBroj sits beside Broj here and in IKasaFPSt, with int as its type in both.
        /// </summary>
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

        decimal Iznos
        {
            get;
            set;
        }

        decimal Rabat
        {
            get;
            set;
        }

        string Opis
        {
            get;
            set;
        }

        /// <summary>
        /// Porez is a bool, while Stopa is a decimal and Tarifa a string. Nothing in this contract
        /// ties the three together.
        /// </summary>
        bool Porez
        {
            get;
            set;
        }

        decimal Stopa
        {
            get;
            set;
        }

        string Tarifa
        {
            get;
            set;
        }
        #endregion

    }
}
