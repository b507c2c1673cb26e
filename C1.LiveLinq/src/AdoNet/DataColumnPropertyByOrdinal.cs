/*
 * Looks its column up by position in each row's table at access time. It names itself "Column"
 * plus the ordinal, so ordinal 3 gives "Column3".
 */
using System;
using System.Data;
using System.Linq.Expressions;

namespace C1.LiveLinq.AdoNet
{
    internal sealed class DataColumnPropertyByOrdinal : DataColumnPropertyBase
    {
        private readonly int _columnOrdinal;

        public DataColumnPropertyByOrdinal(int columnOrdinal, Type dataType)
            : base("Column" + columnOrdinal.ToString(), dataType)
        {
            _columnOrdinal = columnOrdinal;
        }

        protected override DataColumn GetColumn(DataRow row)
        {
            // An ordinal outside the table's column range makes the Columns indexer throw.
            return row.Table.Columns[_columnOrdinal];
        }

        public override LambdaExpression AsExpression()
        {
            return (Expression<Func<DataRow, object>>)(r => r[_columnOrdinal]);
        }
    }
}
