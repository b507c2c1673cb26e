/*
 * Defines the members shared by each interface here that extends IColumnInfo: dirty and delete
 * flags, an int sort position, and Equals and CompareTo overloads typed to StandardProperties.
 * These sit alongside the object-based CompareTo that IComparable requires. A separate comparer
 * interface compares two StandardProperties instances through CompareSortOrder.
 */
namespace ZaltaRio.Prenos.Interfaces
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Xml.Serialization;

    using ZaltaRio.Prenos.Tables;
    using ZaltaRio.Prenos.Enumerators;
    using ZaltaRio.Util;

    /// <summary>
    /// Summary description for IStandardProperties
    /// </summary>
    public interface IStandardProperties : IComparable
    {
        #region Data Properties

        bool IsDirty
        {
            get;
            set;
        }

        bool IsFlaggedForDelete
        {
            get;
            set;
        }

        int SortOrder
        {
            get;
            set;
        }
        #endregion

        #region Virtual Methods

        /// <summary>
        /// These overloads take StandardProperties, so a call binds to them only when the
        /// argument's static type is StandardProperties. An argument typed as object reaches
        /// Object.Equals or IComparable.CompareTo(object) instead.
        /// </summary>
        bool Equals(StandardProperties comparedTo);

        int CompareTo(StandardProperties comparedTo);
        #endregion
    }

    /// <summary>
    /// Summary description for IStandardPropertiesComparer
    /// </summary>
    public interface IStandardPropertiesComparer
    {
        /// <summary>
        /// Both items are passed in explicitly, so an implementation can compare any two instances
        /// without being one of them.
        /// </summary>
        int CompareSortOrder(StandardProperties thisItem, StandardProperties comparedTo);

    }
}
