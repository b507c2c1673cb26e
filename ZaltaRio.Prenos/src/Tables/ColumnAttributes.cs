/*
 * Records, for each property, a column name, a required flag and a type name. Of these, ColumnInfo
 * reads only ColumnName, to find the DataRow column.
 */
using System;
using ZaltaRio.Prenos.Interfaces;

namespace ZaltaRio.Prenos.Tables
{
    /// <summary>The database column a row class property maps to.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttributes : Attribute, IColumnAttributes
    {
        public ColumnAttributes(string columnName, bool isRequired, string propertyType)
        {
            ColumnName = columnName;
            IsRequired = isRequired;
            PropertyType = propertyType;
        }

        /// <summary>
        /// The properties are get-only, so the constructor arguments fix them for the attribute's
        /// lifetime.
        /// </summary>
        public string ColumnName { get; }
        public bool IsRequired { get; }
        public string PropertyType { get; }
    }
}
