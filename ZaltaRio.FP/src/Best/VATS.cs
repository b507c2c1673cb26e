namespace ZaltaRio.FP.Best
{
    using System.Data;

    /// <summary>
    /// The device's tax rates in percent, PS0..PS5 (FROM_FP\vats.xml).
    /// </summary>
    public class VATS : DataSet
    {
        public VATS()
        {
            DataSetName = "VATS";
            DATA = new DATADataTable();
            Tables.Add(DATA);
        }

        public DATADataTable DATA { get; }

        public class DATADataTable : HcpTabela<DATARow>
        {
            public DATADataTable() : base("DATA", "PS0", "PS1", "PS2", "PS3", "PS4", "PS5")
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DATARow(builder);
        }

        public class DATARow : HcpRed
        {
            internal DATARow(DataRowBuilder rb) : base(rb)
            {
            }

            public string PS0 { get => Uzmi("PS0"); set => Postavi("PS0", value); }
            public string PS1 { get => Uzmi("PS1"); set => Postavi("PS1", value); }
            public string PS2 { get => Uzmi("PS2"); set => Postavi("PS2", value); }
            public string PS3 { get => Uzmi("PS3"); set => Postavi("PS3", value); }
            public string PS4 { get => Uzmi("PS4"); set => Postavi("PS4", value); }
            public string PS5 { get => Uzmi("PS5"); set => Postavi("PS5", value); }
        }
    }
}
