/*
 * Builds and opens a SQL Server connection from the "KasaDb" connection string in application
 * configuration, throwing ConfigurationErrorsException when that entry is absent or its string is
 * empty.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace ZaltaRio.Data.Shared
{
    public class ConnectionFactory
    {
        public static IDbConnection Create()
        {
            ConnectionStringSettings connectionStringSettings = ConfigurationManager.ConnectionStrings["KasaDb"];
            if (connectionStringSettings == null)
            {
                throw new ConfigurationErrorsException("Morate dodate konekcioni string sa imenom 'KasaDb' u Vaš app.Config osnovnog projekta aplikacije.");
            }
            if (String.IsNullOrEmpty(connectionStringSettings.ConnectionString))
            {
                throw new ConfigurationErrorsException("You must specify connection data for the connection string named 'TestDb' to your app.Config in the database test project.");
            }

            IDbConnection conn = new SqlConnection(connectionStringSettings.ConnectionString);
            // The connection is returned already open, so the caller owns it and must dispose it
            // to close it.
            conn.Open();
            return conn;
        }
    }
}
