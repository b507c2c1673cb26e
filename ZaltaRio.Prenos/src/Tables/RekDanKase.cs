/*
 * RekDanKase is a serializable record of one day's cash-register figures, each column exposed as a
 * property and tagged with ColumnAttributes giving a column name, a flag and a type name. Every
 * hand-written setter compares the new value with the stored one and sets the inherited IsDirty
 * flag only when they differ. String setters trim before comparing, so whitespace-only differences
 * never count as changes. The two auto-properties at the end store values without touching
 * IsDirty. Nothing in the class resets IsDirty.
 */
using System;
using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace ZaltaRio.Prenos.Tables
{
    /// <summary>
    /// XmlType and XmlRoot put the element in the urn:DataObjects namespace, so XmlSerializer
    /// output and input for this type must use that namespace to match.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:DataObjects")]
    [XmlRoot(Namespace = "urn:DataObjects")]
    public class RekDanKase : ColumnInfo
    {
        /// <summary>
        /// Has no initializer, so IDPaz starts at 0 on a new instance.
        /// </summary>
        int iDPaz;
        /// <summary>
        /// Evaluated once per instance at construction, so an unassigned Datum holds the moment the
        /// object was created, in local time.
        /// </summary>
        DateTime datum = System.DateTime.Now;
        /// <summary>
        /// All string fields start as empty strings, and their setters call Trim on the incoming
        /// value, so the properties never hand back null. Passing null to any of these setters
        /// throws NullReferenceException from Trim before any field changes.
        /// </summary>
        string objekat = "";
        string kasa = "";
        string partner = "";
        string dokument = "";
        /// <summary>
        /// Mapped to the "Int16" column type in its attribute, matching the C# short.
        /// </summary>
        short placanje = 0;
        string vrstaPlacanja = "";
        string kartica = "";
        /// <summary>
        /// The A to E groups each hold an Iznos, Porez and Popust triple, and all fifteen share the
        /// same compare-then-mark-dirty setter.
        /// </summary>
        decimal iznosA = 0;
        decimal porezA = 0;
        decimal popustA = 0;
        decimal iznosB = 0;
        decimal porezB = 0;
        decimal popustB = 0;
        decimal iznosC = 0;
        decimal porezC = 0;
        decimal popustC = 0;
        decimal iznosD = 0;
        decimal porezD = 0;
        decimal popustD = 0;
        decimal iznosE = 0;
        decimal porezE = 0;
        decimal popustE = 0;
        /// <summary>
        /// Svega is stored on its own, and nothing in this class computes it from the A to E
        /// amounts or checks it against them.
        /// </summary>
        decimal svega = 0;
        decimal iznos2 = 0;
        decimal iznosTr = 0;
        decimal avans = 0;

        /// <summary>
        /// Broj starts at 0 and uses the same setter pattern as the other int column, IDPaz.
        /// </summary>
        int broj = 0;

        /// <summary>
        /// IDPaz, Kasa and Dokument are the only columns whose second ColumnAttributes argument is
        /// true. Every other column passes false.
        /// </summary>
        [ColumnAttributes("IDPaz", true, "int")]
        public int IDPaz
        {
            get { return this.iDPaz; }
            set
            {

                // Assigning the value already stored leaves IsDirty as it was, so writing a whole
                // row back unchanged does not mark the object dirty.
                if (value != this.iDPaz)
                {
                    this.iDPaz = value;
                    // IsDirty is only ever set to true here. Clearing it has to be done by
                    // whatever code owns the flag.
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("Datum", false, "DateTime")]
        public DateTime Datum
        {
            get { return this.datum; }
            set
            {

                // DateTime inequality compares ticks only and ignores Kind, so the same clock time
                // given as Utc instead of Local does not count as a change.
                if (value != this.datum)
                {
                    this.datum = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("Objekat", false, "string")]
        public string Objekat
        {
            get { return this.objekat; }
            set
            {
                // The trimmed value is both compared and stored. For example, if objekat is "X",
                // setting " X " gives newValue "X", the comparison finds no difference, and
                // IsDirty stays unchanged.
                string newValue = value.Trim();

                if (newValue != this.objekat)
                {
                    this.objekat = newValue;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("Kasa", true, "string")]
        public string Kasa
        {
            get { return this.kasa; }
            set
            {
                // Kasa keeps the same trim-then-compare rule as the other string columns, so
                // stored values never carry leading or trailing whitespace.
                string newValue = value.Trim();

                if (newValue != this.kasa)
                {
                    this.kasa = newValue;
                    IsDirty = true;
                }
            }
        }

        [ColumnAttributes("Partner", false, "string")]
        public string Partner
        {
            get { return this.partner; }
            set
            {
                string newValue = value.Trim();

                if (newValue != this.partner)
                {
                    this.partner = newValue;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Dokument is the third column flagged true, after IDPaz and Kasa.
        /// </summary>
        [ColumnAttributes("Dokument", true, "string")]
        public string Dokument
        {
            get { return this.dokument; }
            set
            {
                string newValue = value.Trim();

                if (newValue != this.dokument)
                {
                    this.dokument = newValue;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("Placanje", false, "Int16")]
        public short Placanje
        {
            get { return this.placanje; }
            set
            {

                // Placanje accepts any short value. No range is checked here, so negative codes
                // are stored like any other value.
                if (value != this.placanje)
                {
                    this.placanje = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// VrstaPlacanja is stored separately from the numeric Placanje, and nothing in this class
        /// keeps the two consistent.
        /// </summary>
        [ColumnAttributes("VrstaPlacanja", false, "string")]
        public string VrstaPlacanja
        {
            get { return this.vrstaPlacanja; }
            set
            {
                string newValue = value.Trim();

                if (newValue != this.vrstaPlacanja)
                {
                    this.vrstaPlacanja = newValue;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("Kartica", false, "string")]
        public string Kartica
        {
            get { return this.kartica; }
            set
            {
                string newValue = value.Trim();

                if (newValue != this.kartica)
                {
                    this.kartica = newValue;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("IznosA", false, "decimal")]
        public decimal IznosA
        {
            get { return this.iznosA; }
            set
            {

                // Decimal equality ignores scale. Changing IznosA from 1.0m to 1.00m is not a
                // change, so the stored value keeps scale 1 and IsDirty stays unchanged.
                if (value != this.iznosA)
                {
                    this.iznosA = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("PorezA", false, "decimal")]
        public decimal PorezA
        {
            get { return this.porezA; }
            set
            {

                // No sign or range check applies to the tax amount, so negative values are
                // accepted and stored.
                if (value != this.porezA)
                {
                    this.porezA = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("PopustA", false, "decimal")]
        public decimal PopustA
        {
            get { return this.popustA; }
            set
            {

                if (value != this.popustA)
                {
                    this.popustA = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("IznosB", false, "decimal")]
        public decimal IznosB
        {
            get { return this.iznosB; }
            set
            {

                if (value != this.iznosB)
                {
                    this.iznosB = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("PorezB", false, "decimal")]
        public decimal PorezB
        {
            get { return this.porezB; }
            set
            {

                if (value != this.porezB)
                {
                    this.porezB = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("PopustB", false, "decimal")]
        public decimal PopustB
        {
            get { return this.popustB; }
            set
            {

                if (value != this.popustB)
                {
                    this.popustB = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("IznosC", false, "decimal")]
        public decimal IznosC
        {
            get { return this.iznosC; }
            set
            {

                if (value != this.iznosC)
                {
                    this.iznosC = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("PorezC", false, "decimal")]
        public decimal PorezC
        {
            get { return this.porezC; }
            set
            {

                if (value != this.porezC)
                {
                    this.porezC = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("PopustC", false, "decimal")]
        public decimal PopustC
        {
            get { return this.popustC; }
            set
            {

                if (value != this.popustC)
                {
                    this.popustC = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("IznosD", false, "decimal")]
        public decimal IznosD
        {
            get { return this.iznosD; }
            set
            {

                if (value != this.iznosD)
                {
                    this.iznosD = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("PorezD", false, "decimal")]
        public decimal PorezD
        {
            get { return this.porezD; }
            set
            {

                if (value != this.porezD)
                {
                    this.porezD = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("PopustD", false, "decimal")]
        public decimal PopustD
        {
            get { return this.popustD; }
            set
            {

                if (value != this.popustD)
                {
                    this.popustD = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("IznosE", false, "decimal")]
        public decimal IznosE
        {
            get { return this.iznosE; }
            set
            {

                if (value != this.iznosE)
                {
                    this.iznosE = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("PorezE", false, "decimal")]
        public decimal PorezE
        {
            get { return this.porezE; }
            set
            {

                if (value != this.porezE)
                {
                    this.porezE = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("PopustE", false, "decimal")]
        public decimal PopustE
        {
            get { return this.popustE; }
            set
            {

                if (value != this.popustE)
                {
                    this.popustE = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("Svega", false, "decimal")]
        public decimal Svega
        {
            get { return this.svega; }
            set
            {

                // Svega gets the same scale-insensitive comparison as the other decimal columns.
                if (value != this.svega)
                {
                    this.svega = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("Iznos2", false, "decimal")]
        public decimal Iznos2
        {
            get { return this.iznos2; }
            set
            {

                if (value != this.iznos2)
                {
                    this.iznos2 = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("IznosTr", false, "decimal")]
        public decimal IznosTr
        {
            get { return this.iznosTr; }
            set
            {

                // IznosTr follows the same decimal setter rule, with no relation to the other
                // amounts enforced here.
                if (value != this.iznosTr)
                {
                    this.iznosTr = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("Avans", false, "decimal")]
        public decimal Avans
        {
            get { return this.avans; }
            set
            {

                // Avans is independent of Svega in this class, and any balance between them is
                // left to callers.
                if (value != this.avans)
                {
                    this.avans = value;
                    IsDirty = true;
                }
            }
        }
        [ColumnAttributes("Broj", false, "int")]
        public int Broj
        {
            get { return this.broj; }
            set
            {
                // Broj has no range check, so 0, the default, cannot be told apart from an
                // explicit 0 by looking at IsDirty.
                if (value != this.broj)
                {
                    this.broj = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// As an auto-property, assigning OtpremnicaRacun never sets IsDirty, unlike the
        /// hand-written columns above. A change to only this value leaves the object looking
        /// unmodified.
        /// </summary>
        [ColumnAttributes("OtpremnicaRacun", false, "bool")]
        public bool OtpremnicaRacun { get; set; } = false;

        /// <summary>
        /// InvoiceFiskType also bypasses IsDirty. Its column type string is "int" like IDPaz and
        /// Broj, and it defaults to 0.
        /// </summary>
        [ColumnAttributes("InvoiceFiskType", false, "int")]
        public int InvoiceFiskType { get; set; } = 0;
    }
}
