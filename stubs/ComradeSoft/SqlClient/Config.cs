// Stand-in for the maker's SQL library (ComradeSoft.SqlClient.Config): where the database is.
// Here the database is a SQLite file; the host sets ConnectionString to its path or to a
// "Data Source=..." connection string.
namespace ComradeSoft.SqlClient
{
    public static class Config
    {
        public static string _ConectionString;

        public static string ConnectionString
        {
            get { return _ConectionString ?? ""; }
            set { _ConectionString = value; }
        }
    }
}
