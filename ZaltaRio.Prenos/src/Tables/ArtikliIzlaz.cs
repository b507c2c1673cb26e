/*
 * Describes one sales row as properties tagged with ColumnAttributes. ColumnInfo.GetFields finds
 * these properties by reflection, and SetFields fills them from a DataRow by column name.
 * Serializable lets the whole row be serialized, IsDirty included.
 */
using System;

namespace ZaltaRio.Prenos.Tables
{
    /// <summary>One article sold in a day, as a row of pos4_ArtikliDan.</summary>
    [Serializable]
    public class ArtikliIzlaz : ColumnInfo
    {
        /// <summary>
        /// Every column is marked not required. The third argument only names the type as text,
        /// because SetFields converts by the property's real type.
        /// </summary>
        [ColumnAttributes("Broj", false, "int")] public int Broj { get; set; }
        [ColumnAttributes("Cena", false, "decimal")] public decimal Cena { get; set; }
        /// <summary>
        /// When the row's Datum is null, SetFields skips it and this non-nullable property keeps
        /// DateTime.MinValue; a null decimal likewise stays 0.
        /// </summary>
        [ColumnAttributes("Datum", false, "DateTime")] public DateTime Datum { get; set; }
        [ColumnAttributes("Dokument", false, "string")] public string Dokument { get; set; }
        [ColumnAttributes("Iznos", false, "decimal")] public decimal Iznos { get; set; }
        [ColumnAttributes("Kolicina", false, "decimal")] public decimal Kolicina { get; set; }
        /// <summary>
        /// A string column that is null or missing from the table leaves the property null.
        /// </summary>
        [ColumnAttributes("Partner", false, "string")] public string Partner { get; set; }
        [ColumnAttributes("Placanje", false, "int")] public int Placanje { get; set; }
        [ColumnAttributes("Popust", false, "decimal")] public decimal Popust { get; set; }
        [ColumnAttributes("Rabat", false, "decimal")] public decimal Rabat { get; set; }
        [ColumnAttributes("Sifra", false, "int")] public int Sifra { get; set; }
        [ColumnAttributes("Stopa", false, "decimal")] public decimal Stopa { get; set; }
        [ColumnAttributes("Tarifa", false, "string")] public string Tarifa { get; set; }
        [ColumnAttributes("TarifaA", false, "string")] public string TarifaA { get; set; }
    }
}
