/*
 * Connection settings for the API. The version is fixed at "3.0" and cannot be set.
 */
namespace ECApi.Pritalia.Entities
{
    public class EntitiesApiInfo
    {
        public string URL { get; set; }
        public string key { get; set; }
        public string secret { get; set; }

        public string version { get { return "3.0"; } }
    }
}
