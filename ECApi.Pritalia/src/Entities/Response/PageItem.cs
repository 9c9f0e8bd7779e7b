/*
 * Paging counters shared by the list replies: total records, page size, current page number and
 * page count. All are plain ints that default to 0.
 */
namespace ECApi.Pritalia.Entities.Response
{
    public class PageItem
    {
        public int totalResult
        {
            get;
            set;
        }

        public int pageSize
        {
            get;
            set;
        }

        public int pageNo
        {
            get;
            set;
        }

        public int pageTotal
        {
            get;
            set;
        }
    }
}
