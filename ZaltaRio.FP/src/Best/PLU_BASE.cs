namespace ZaltaRio.FP.Best
{
    using System.Data;

    /// <summary>
    /// The device's article list (FROM_FP\articles.xml).
    /// </summary>
    public class PLU_BASE : DataSet
    {
        public PLU_BASE()
        {
            // DataSetName is the XML root element name used when the set is read from or written
            // to the device file.
            DataSetName = "PLU_BASE";
            DATA = new DATADataTable();
            Tables.Add(DATA);
        }

        public DATADataTable DATA { get; }

        public class DATADataTable : HcpTabela<DATARow>
        {
            /// <summary>
            /// No primary key is set, so duplicate or empty BARCODE values load without error, and
            /// Rows.Find cannot be used.
            /// </summary>
            public DATADataTable() : base("DATA", "DESCRIPTION", "BARCODE", "PRICE", "VAT", "FREE_PRICE", "MEASURE", "DEPARTMENT", "SOLD", "LAGER")
            {
            }

            /// <summary>
            /// Passes the values in the same order as the column list in the constructor.
            /// </summary>
            public DATARow AddDATARow(string DESCRIPTION, string BARCODE, string PRICE, string VAT, string FREE_PRICE,
                string MEASURE, string DEPARTMENT, string SOLD, string LAGER)
                => Dodaj(DESCRIPTION, BARCODE, PRICE, VAT, FREE_PRICE, MEASURE, DEPARTMENT, SOLD, LAGER);

            /// <summary>
            /// DataTable calls this for every row it creates, including rows read from XML, so all
            /// rows come back as DATARow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DATARow(builder);
        }

        public class DATARow : HcpRed
        {
            internal DATARow(DataRowBuilder rb) : base(rb)
            {
            }

            public string DESCRIPTION { get => Uzmi("DESCRIPTION"); set => Postavi("DESCRIPTION", value); }
            public string BARCODE { get => Uzmi("BARCODE"); set => Postavi("BARCODE", value); }
            public string PRICE { get => Uzmi("PRICE"); set => Postavi("PRICE", value); }
            public string VAT { get => Uzmi("VAT"); set => Postavi("VAT", value); }
            public string FREE_PRICE { get => Uzmi("FREE_PRICE"); set => Postavi("FREE_PRICE", value); }
            public string MEASURE { get => Uzmi("MEASURE"); set => Postavi("MEASURE", value); }
            public string DEPARTMENT { get => Uzmi("DEPARTMENT"); set => Postavi("DEPARTMENT", value); }
            public string SOLD { get => Uzmi("SOLD"); set => Postavi("SOLD", value); }
            public string LAGER { get => Uzmi("LAGER"); set => Postavi("LAGER", value); }
        }
    }
}
