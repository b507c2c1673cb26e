/*
 * GetFields takes a Type and returns a two-dimensional object array. SetFields reads that same
 * array type together with a DataRow, and ValidateRequiredProperties checks it and returns a bool.
 * The interface also inherits IStandardProperties and adds ToXml, which returns a string.
 */
namespace ZaltaRio.Prenos.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data;
    using System.Reflection;

    using ZaltaRio.Util;
    using ZaltaRio.Prenos.Tables;
    using ZaltaRio.Prenos.Enumerators;

    /// <summary>
    /// Summary description for IColumnInfo
    /// </summary>
    public interface IColumnInfo : IStandardProperties
    {
        #region Methods

        object[,] GetFields(Type t);

        void SetFields(object[,] structureInfo, DataRow row);

        /// <summary>
        /// This overload also takes a caller-owned List of strings alongside the bool result. The
        /// overload below takes only the array.
        /// </summary>
        bool ValidateRequiredProperties(object[,] properties, System.Collections.Generic.List<string> returnMessages);

        bool ValidateRequiredProperties(object[,] properties);

        /// <summary>
        /// Pairs a ColumnAttributes from the Tables namespace with a reflection PropertyInfo, so it
        /// checks a single property rather than a whole array.
        /// </summary>
        bool ValidateRequiredPropertyInfo(Tables.ColumnAttributes columnAttribute, PropertyInfo property);

        #endregion

        string ToXml();
    }
}
