// Stand-in for Dld.Util.DldKonekcija of the maker's library: SQL Server helpers over the connection string ConString.
using System.Data;
using System.Data.SqlClient;

namespace Dld.Util
{
    public static class DldKonekcija
    {
        public static string ConString { get; set; }

        public static IDbConnection GetOpenConnection(string kon)
        {
            var con = new SqlConnection(kon);
            con.Open();
            return con;
        }

        public static int ExecuteNonQuery(string sql)
        {
            using (var con = new SqlConnection(ConString))
            using (var cmd = new SqlCommand(sql, con))
            {
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Runs a stored procedure; the arguments are name/value pairs of its parameters.</summary>
        public static int IzvrsiSQLKomandu(string procedura, params object[] parametri)
        {
            using (var con = new SqlConnection(ConString))
            using (var cmd = Procedura(procedura, con, parametri))
            {
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Runs a stored procedure and returns its first result set.</summary>
        public static DataTable IzvrsiSQLKomanduGetTable(string procedura, params object[] parametri)
        {
            using (var con = new SqlConnection(ConString))
            using (var da = new SqlDataAdapter(Procedura(procedura, con, parametri)))
            {
                var dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        public static DataTable GetDataTable(string sql, string kon)
        {
            using (var da = new SqlDataAdapter(sql, kon))
            {
                var dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        /// <summary>Whether the stored procedure exists; the name may carry its schema, as "dbo.x".</summary>
        public static bool ProceduraPostoji(string procedura, string kon)
        {
            using (var con = new SqlConnection(kon))
            using (var cmd = new SqlCommand("SELECT OBJECT_ID(@procedura)", con))
            {
                cmd.Parameters.AddWithValue("@procedura", procedura);
                con.Open();
                var rez = cmd.ExecuteScalar();
                return rez != null && rez != System.DBNull.Value;
            }
        }

        private static SqlCommand Procedura(string procedura, SqlConnection con, object[] parametri)
        {
            var cmd = new SqlCommand(procedura, con) { CommandType = CommandType.StoredProcedure };
            for (int i = 0; i + 1 < parametri.Length; i += 2)
                cmd.Parameters.AddWithValue((string)parametri[i], parametri[i + 1] ?? System.DBNull.Value);
            return cmd;
        }
    }
}
