/*
 * Exposes read-only metadata about one column: its name, whether it is required, and its property
 * type given as a string rather than a System.Type.
 */
namespace ZaltaRio.Prenos.Interfaces
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Common;
    using System.Data.SqlClient;

    using ZaltaRio.Util;

    /// <summary>
    /// Summary description for IColumnAttributes
    /// </summary>
    public interface IColumnAttributes
    {
        #region Data Properties

        string ColumnName
        {
            get;
        }

        bool IsRequired
        {
            get;
        }

        string PropertyType
        {
            get;
        }
        #endregion
    }
}
