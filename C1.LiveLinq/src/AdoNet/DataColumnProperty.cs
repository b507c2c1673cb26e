/*
 * Exposes one fixed DataColumn as a property of DataRow items. The base class routes reads and
 * writes through that stored column, and AsExpression builds a lambda that indexes a row by it.
 * Equality compares the wrapped column, so two descriptors over the same column are equal.
 */
using System.Data;
using System.Linq.Expressions;
using System;

namespace C1.LiveLinq.AdoNet
{
    internal sealed class DataColumnProperty : DataColumnPropertyBase
    {
        private readonly DataColumn _column;

        public DataColumnProperty(DataColumn column)
            : base(column.ColumnName, column.DataType)
        {
            _column = column;
        }

        protected override DataColumn GetColumn(DataRow row)
        {
            return _column;
        }

        public override LambdaExpression AsExpression()
        {
            // The lambda captures the column object itself, not its name.
            return (Expression<Func<DataRow, object>>)(r => r[_column]);
        }

        public bool Equals(DataColumnProperty obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return Object.Equals(obj._column, _column);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Objects of any other type become null here and compare unequal.
            return Equals(obj as DataColumnProperty);
        }

        public override int GetHashCode()
        {
            // Hashes the same column that Equals compares.
            return _column.GetHashCode();
        }
    }
}
