namespace ZaltaRio.FP.Best
{
    using System.Data;

    /// <summary>
    /// Articles sent to the device (PLU_*.XML): code, tax rate, unit, department, name, price,
    /// amount and stock.
    /// </summary>
    public class PLU : DataSet
    {
        public PLU()
        {
            // DataSetName becomes the root element when the set is written or read as XML, so
            // renaming it changes the file layout.
            DataSetName = "PLU";
            DATA = new DATADataTable();
            Tables.Add(DATA);
        }

        public DATADataTable DATA { get; }

        public class DATADataTable : HcpTabela<DATARow>
        {
            public DATADataTable() : base("DATA", "BCR", "VAT", "MES", "DEP", "DSC", "PRC", "AMN", "LGR")
            {
                // BCR is the primary key, so the table rejects a second row with the same BCR and
                // a row whose BCR is null. Rows.Find can look rows up by BCR.
                PrimaryKey = new[] { Columns["BCR"] };
            }

            /// <summary>
            /// Passes the values in the same order as the column list in the constructor.
            /// </summary>
            public DATARow AddDATARow(string BCR, string VAT, string MES, string DEP, string DSC, string PRC, string AMN, string LGR)
                => Dodaj(BCR, VAT, MES, DEP, DSC, PRC, AMN, LGR);

            /// <summary>
            /// DataTable calls this for every new row, including rows loaded from XML, so each row
            /// is a DATARow with typed properties.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DATARow(builder);
        }

        public class DATARow : HcpRed
        {
            internal DATARow(DataRowBuilder rb) : base(rb)
            {
            }

            public string BCR { get => Uzmi("BCR"); set => Postavi("BCR", value); }
            public string VAT { get => Uzmi("VAT"); set => Postavi("VAT", value); }
            public string MES { get => Uzmi("MES"); set => Postavi("MES", value); }
            public string DEP { get => Uzmi("DEP"); set => Postavi("DEP", value); }
            public string DSC { get => Uzmi("DSC"); set => Postavi("DSC", value); }
            public string PRC { get => Uzmi("PRC"); set => Postavi("PRC", value); }
            public string AMN { get => Uzmi("AMN"); set => Postavi("AMN", value); }
            public string LGR { get => Uzmi("LGR"); set => Postavi("LGR", value); }
        }
    }
}
