namespace ZaltaRio.FP.Best
{
    using System.Data;

    /// <summary>
    /// A whole receipt sent to the device (RCP_*.XML). Item rows: code, tax rate, unit, department,
    /// name, price, quantity and the discount columns. Payment rows: AMN = amount, PAY = kind
    /// (0 cash, 1 card, 3 transfer, 4 credit).
    /// </summary>
    public class RECEIPT : DataSet
    {
        public RECEIPT()
        {
            DataSetName = "RECEIPT";
            DATA = new DATADataTable();
            Tables.Add(DATA);
        }

        public DATADataTable DATA { get; }

        public class DATADataTable : HcpTabela<DATARow>
        {
            public DATADataTable() : base("DATA", "BCR", "VAT", "MES", "DEP", "DSC", "PRC", "AMN", "DS_VALUE", "DISCOUNT", "DS_TEXT", "PAY")
            {
            }

            public DATARow AddDATARow(string BCR, string VAT, string MES, string DEP, string DSC, string PRC, string AMN,
                string DS_VALUE, string DISCOUNT, string DS_TEXT, string PAY)
                => Dodaj(BCR, VAT, MES, DEP, DSC, PRC, AMN, DS_VALUE, DISCOUNT, DS_TEXT, PAY);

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
            public string DS_VALUE { get => Uzmi("DS_VALUE"); set => Postavi("DS_VALUE", value); }
            public string DISCOUNT { get => Uzmi("DISCOUNT"); set => Postavi("DISCOUNT", value); }
            public string DS_TEXT { get => Uzmi("DS_TEXT"); set => Postavi("DS_TEXT", value); }
            public string PAY { get => Uzmi("PAY"); set => Postavi("PAY", value); }
        }
    }
}
