/*
 * Paging and sorting settings for a query.
 */
namespace ZaltaRio.Data.Shared
{
    public class QueryOptions
    {
        public QueryOptions()
        {
            // Pages hold 20 rows unless set otherwise. PageNumber starts at 0.
            PageSize = 20;
        }

        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string SortColumn { get; set; }
        public QuerySortOrder SortOrder { get; set; }
    }
}
