namespace ZaltaRio.FP.Best
{
    using System;
    using System.Data;

    /// <summary>
    /// Base of the tables of the files exchanged with the HCP program (PLU, RECEIPT, PLU_BASE, VATS,
    /// ZStates): text columns, written to and read from XML as attributes.
    /// </summary>
    public abstract class HcpTabela<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        protected HcpTabela(string ime, params string[] kolone)
        {
            TableName = ime;
            foreach (string k in kolone)
            {
                Columns.Add(k, typeof(string)).ColumnMapping = MappingType.Attribute;
            }
        }

        public int Count => Rows.Count;

        public TRow this[int index] => (TRow)Rows[index];

        protected TRow Dodaj(params object[] vrednosti)
        {
            TRow red = (TRow)NewRow();
            red.ItemArray = vrednosti;
            Rows.Add(red);
            return red;
        }

        protected override Type GetRowType() => typeof(TRow);
    }

    /// <summary>
    /// A row of an HcpTabela: a missing value reads as null.
    /// </summary>
    public abstract class HcpRed : DataRow
    {
        protected HcpRed(DataRowBuilder rb) : base(rb)
        {
        }

        protected string Uzmi(string kolona) => IsNull(kolona) ? null : (string)this[kolona];

        protected void Postavi(string kolona, string vrednost) => this[kolona] = (object)vrednost ?? DBNull.Value;
    }
}
