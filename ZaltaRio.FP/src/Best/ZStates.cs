namespace ZaltaRio.FP.Best
{
    using System.Data;

    /// <summary>
    /// The device's day state (FROM_FP\z_state.xml): the closure number, amounts per payment kind
    /// (cash, card, cheque, transfer, credit) and per tax rate, in hundredths.
    /// </summary>
    public class ZStates : DataSet
    {
        public ZStates()
        {
            DataSetName = "ZStates";
            Tables.Add(Z_STATE = new Z_STATEDataTable());
            Tables.Add(PAY = new PAYDataTable());
            Tables.Add(TAX = new TAXDataTable());
            Tables.Add(NTAX = new NTAXDataTable());
        }

        public Z_STATEDataTable Z_STATE { get; }
        public PAYDataTable PAY { get; }
        public TAXDataTable TAX { get; }
        public NTAXDataTable NTAX { get; }

        public class Z_STATEDataTable : HcpTabela<Z_STATERow>
        {
            public Z_STATEDataTable() : base("Z_STATE", "NO") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new Z_STATERow(builder);
        }

        public class PAYDataTable : HcpTabela<PAYRow>
        {
            public PAYDataTable() : base("PAY", "AMOUNT") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new PAYRow(builder);
        }

        public class TAXDataTable : HcpTabela<TAXRow>
        {
            public TAXDataTable() : base("TAX", "AMOUNT") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new TAXRow(builder);
        }

        public class NTAXDataTable : HcpTabela<NTAXRow>
        {
            public NTAXDataTable() : base("NTAX", "AMOUNT") { }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new NTAXRow(builder);
        }

        public class Z_STATERow : HcpRed
        {
            internal Z_STATERow(DataRowBuilder rb) : base(rb) { }

            public string NO { get => Uzmi("NO"); set => Postavi("NO", value); }
        }

        public class PAYRow : HcpRed
        {
            internal PAYRow(DataRowBuilder rb) : base(rb) { }

            public string AMOUNT { get => Uzmi("AMOUNT"); set => Postavi("AMOUNT", value); }
        }

        public class TAXRow : HcpRed
        {
            internal TAXRow(DataRowBuilder rb) : base(rb) { }

            public string AMOUNT { get => Uzmi("AMOUNT"); set => Postavi("AMOUNT", value); }
        }

        public class NTAXRow : HcpRed
        {
            internal NTAXRow(DataRowBuilder rb) : base(rb) { }

            public string AMOUNT { get => Uzmi("AMOUNT"); set => Postavi("AMOUNT", value); }
        }
    }
}
