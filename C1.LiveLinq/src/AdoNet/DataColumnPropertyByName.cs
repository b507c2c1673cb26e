/*
 * Looks its column up by name in each row's own table at access time, so one descriptor serves any
 * table with a matching column. AsExpression indexes the row by that name.
 */
using System;
using System.Data;
using System.Linq.Expressions;

namespace C1.LiveLinq.AdoNet
{
    internal sealed class DataColumnPropertyByName : DataColumnPropertyBase
    {
        private readonly string _columnName;

        public DataColumnPropertyByName(string columnName, Type dataType)
            : base(columnName, dataType)
        {
            _columnName = columnName;
        }

        protected override DataColumn GetColumn(DataRow row)
        {
            var column = row.Table.Columns[_columnName];
            // A table without the column raises ArgumentException naming both the column and the
            // table.
            if (column == null)
            {
                throw new ArgumentException(ExceptionMessages.ColumnNotFound.InvariantFormat(_columnName, row.Table.TableName));
            }
            return column;
        }

        public override LambdaExpression AsExpression()
        {
            return (Expression<Func<DataRow, object>>)(r => r[_columnName]);
        }
    }
}
