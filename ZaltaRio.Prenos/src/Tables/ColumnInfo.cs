using System;
using System.Data;
using System.Linq;
using System.Reflection;

namespace ZaltaRio.Prenos.Tables
{
    /// <summary>Base of the row classes: maps their [ColumnAttributes] properties to DataRow columns.</summary>
    public abstract class ColumnInfo : StandardProperties
    {
        /// <summary>Each mapped property of t with its column attribute, as rows of (PropertyInfo, ColumnAttributes).</summary>
        public object[,] GetFields(Type t)
        {
            var polja = t.GetProperties()
                .Select(p => new { p, a = (ColumnAttributes)Attribute.GetCustomAttribute(p, typeof(ColumnAttributes)) })
                .Where(x => x.a != null).ToList();
            var rez = new object[polja.Count, 2];
            for (int i = 0; i < polja.Count; i++)
            {
                rez[i, 0] = polja[i].p;
                rez[i, 1] = polja[i].a;
            }
            return rez;
        }

        /// <summary>Copies the row's columns into the mapped properties; missing columns and nulls are left as they are.</summary>
        public void SetFields(object[,] structureInfo, DataRow row)
        {
            for (int i = 0; i < structureInfo.GetLength(0); i++)
            {
                var p = (PropertyInfo)structureInfo[i, 0];
                var kolona = ((ColumnAttributes)structureInfo[i, 1]).ColumnName;
                if (!row.Table.Columns.Contains(kolona) || row.IsNull(kolona)) continue;
                var tip = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                p.SetValue(this, Convert.ChangeType(row[kolona], tip));
            }
        }
    }
}
