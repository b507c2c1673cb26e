using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using ZaltaRio.DataAccess;

namespace ZaltaRio.Tests.DataAccess
{
    /// <summary>
    /// A new database built from 002's KasaDb.sql on the server the KasaDb setting names (the SQL Server
    /// stand-in), dropped at the end; the tests point OpcijeDataLib.Konekcija at it, as the program's start sets it.
    /// </summary>
    public class KasaDbFixture : IDisposable
    {
        public string Name { get; } = "KasaDbTest" + System.Diagnostics.Process.GetCurrentProcess().Id;
        private static readonly SqlConnectionStringBuilder _cs = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["KasaDb"].ConnectionString);

        public KasaDbFixture()
        {
            Konekcija = Create(Name);
        }

        public string Konekcija { get; }

        /// <summary>A new database (dropped first when it is there) built from KasaDb.sql; its connection string.</summary>
        public static string Create(string database)
        {
            Exec("master", $"DROP DATABASE IF EXISTS [{database}]", $"CREATE DATABASE [{database}]");
            var schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KasaDb.sql"));
            Exec(database, Regex.Split(schema, @"^\s*GO\s*$", RegexOptions.Multiline));
            return new SqlConnectionStringBuilder(_cs.ConnectionString) { InitialCatalog = database }.ConnectionString;
        }

        public static void Exec(string database, params string[] batches)
        {
            using (var con = new SqlConnection(new SqlConnectionStringBuilder(_cs.ConnectionString) { InitialCatalog = database }.ConnectionString))
            {
                con.Open();
                foreach (var sql in batches)
                {
                    if (string.IsNullOrWhiteSpace(sql)) continue;
                    using (var cmd = new SqlCommand(sql, con)) cmd.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            SqlConnection.ClearAllPools();
            Exec("master", $"DROP DATABASE IF EXISTS [{Name}]");
        }
    }

    /// <summary>Runs alone: OpcijeDataLib and KasaUow settings are static.</summary>
    [CollectionDefinition("KasaDb", DisableParallelization = true)]
    public class KasaDbCollection : ICollectionFixture<KasaDbFixture> { }
}
