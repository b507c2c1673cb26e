/*
 * Base for property descriptors over DataRow items. Subclasses only decide which DataColumn a row
 * uses, through GetColumn. This class routes get, set and reset through that column. It reports
 * DataRow as the component type and the type passed at construction as the property type.
 */
using System;
using System.Data;
using C1.LiveLinq.Metadata;
using System.Linq.Expressions;

namespace C1.LiveLinq.AdoNet
{
    internal abstract class DataColumnPropertyBase : PropertyDescriptorBase, IExpressionProvider
    {
        private readonly Type _dataType;

        /// <summary>
        /// No attributes are attached, and the column name becomes the descriptor's name.
        /// </summary>
        protected DataColumnPropertyBase(string columnName, Type dataType)
            : base(columnName, EmptyArray<Attribute>.Instance)
        {
            _dataType = dataType;
        }

        protected abstract DataColumn GetColumn(DataRow row);
        public abstract LambdaExpression AsExpression();

        public override Type PropertyType
        { get { return _dataType; } }

        public override Type ComponentType
        { get { return typeof(DataRow); } }

        protected override object GetValueCore(object component)
        {
            var target = component as DataRow;
            // A component that is not a row yields null instead of throwing.
            if (target == null) return null;
            return target[GetColumn(target)];
        }

        protected override void SetValueCore(object component, object value)
        {
            var target = component as DataRow;
            // A component that is not a row is silently ignored.
            if (target != null)
            {
                target[GetColumn(target)] = value;
            }
        }

        public override bool CanResetValue(object component)
        {
            return component is DataRow;
        }

        public override void ResetValue(object component)
        {
            // The cast throws for a non-row object, while a null component passes the cast and
            // returns; CanResetValue is false in both cases.
            var row = (DataRow)component;
            if (row == null) return;
            var column = GetColumn(row);
            // A nullable column resets to DBNull; any other column takes its type's
            // GetDefaultValue result.
            if (column.AllowDBNull)
            {
                row[column] = DBNull.Value;
            }
            else
            {
                row[column] = column.DataType.GetDefaultValue();
            }
        }
    }
}
