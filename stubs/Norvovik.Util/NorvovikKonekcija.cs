// Stand-in for Norvovik.Util.NorvovikKonekcija of the maker's library: SQL Server helpers over a connection string.
using System.Data.SqlClient;

namespace Norvovik.Util
{
    public static class NorvovikKonekcija
    {
        /// <summary>The connection used when a call names none.</summary>
        public static string ConString { get; set; }

        public static SqlConnection GetOpenConnection(string kon = null)
        {
            var con = new SqlConnection(kon ?? ConString);
            con.Open();
            return con;
        }

        public static int ExecuteNonQuery(string sql, string kon = null)
        {
            using (var con = GetOpenConnection(kon))
            using (var cmd = new SqlCommand(sql, con))
                return cmd.ExecuteNonQuery();
        }

        public static bool PoljePostoji(string polje, string tabela, string kon)
        {
            return Skalar("SELECT COL_LENGTH(@tabela, @polje)", kon, "@tabela", tabela, "@polje", polje) != null;
        }

        public static bool TabelaPostoji(string tabela, string kon)
        {
            return Skalar("SELECT OBJECT_ID(@tabela)", kon, "@tabela", tabela) != null;
        }

        private static object Skalar(string sql, string kon, params object[] parametri)
        {
            using (var con = GetOpenConnection(kon))
            using (var cmd = new SqlCommand(sql, con))
            {
                for (int i = 0; i < parametri.Length; i += 2)
                    cmd.Parameters.AddWithValue((string)parametri[i], parametri[i + 1]);
                var rez = cmd.ExecuteScalar();
                return rez == System.DBNull.Value ? null : rez;
            }
        }
    }
}
