/*
 * Defines the two sort directions, ascending (0) and descending (1).
 */
using System.Linq.Expressions;

namespace ZaltaRio.Data.Shared
{
    public enum QuerySortOrder
    {
        Ascending = 0,
        Descending = 1
    }
}
