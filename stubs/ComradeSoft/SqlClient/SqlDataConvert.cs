// Stand-in for the maker's SQL library (ComradeSoft.SqlClient.SqlDataConvert): conversion of
// database values.
using ComradeSoft.Common;

namespace ComradeSoft.SqlClient
{
    public static class SqlDataConvert
    {
        public static long ToLong(object o, long def = 0)
        {
            return DataConverter.ToLong(o, def);
        }
    }
}
