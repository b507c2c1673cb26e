/*
 * Declares a log record in which every member carries a DataMember attribute. Apart from the
 * string and byte-array members, each value is a Nullable type, so a record can leave a number,
 * date or status unset as null instead of holding a default.
 */
namespace ZaltaRio.Prenos
{
    using System;
    using System.Runtime.Serialization;

    public interface IPrenosLog
    {
        #region IPrenosLog Members

        [DataMember]
        int Id { get; set; }

        [DataMember]
        string Dokument { get; set; }

        [DataMember]
        Nullable<System.DateTime> Datum { get; set; }

        [DataMember]
        string Centar { get; set; }

        [DataMember]
        Nullable<int> Broj { get; set; }

        [DataMember]
        Nullable<int> BrojOriginal { get; set; }

        /// <summary>
        /// StatusD is a nullable byte, so any value it holds lies between 0 and 255. IIzlaz0
        /// declares a StatusD of the same name as a plain byte, so that one can never be null.
        /// </summary>
        [DataMember]
        Nullable<byte> StatusD { get; set; }

        /// <summary>
        /// Promena is a Nullable&lt;short&gt; here but an int in IIzlaz0 and IKasaFP. Copying one
        /// of those into this member needs an explicit cast: 40000 fits an int, but unchecked
        /// narrowing turns it into -25536.
        /// </summary>
        [DataMember]
        Nullable<short> Promena { get; set; }

        [DataMember]
        string RadnaStanica { get; set; }

        [DataMember]
        Nullable<System.DateTime> DatumPrenosa { get; set; }

        [DataMember]
        string Sadrzaj { get; set; }

        /// <summary>
        /// SadrzajBin is a byte array reference, so it can be null or set regardless of what
        /// Sadrzaj holds.
        /// </summary>
        [DataMember]
        byte[] SadrzajBin { get; set; }

        #endregion
    }
}
