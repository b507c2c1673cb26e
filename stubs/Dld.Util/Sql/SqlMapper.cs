// Stand-in for the maker's Dld.Util.Sql (its copy of Dapper's SqlMapper): the calls are handed on to the Dapper package.
using System.Collections.Generic;
using System.Data;

namespace Dld.Util.Sql
{
    public static class SqlMapper
    {
        public static IEnumerable<T> Query<T>(this IDbConnection con, string sql, object param = null)
            => Dapper.SqlMapper.Query<T>(con, sql, param);

        public static object ExecuteScalar(this IDbConnection con, string sql, object param = null)
            => Dapper.SqlMapper.ExecuteScalar(con, sql, param);
    }
}
