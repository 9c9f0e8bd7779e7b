/*
 * A plain series record: a code and its display name, serialized under the property names as
 * written.
 */
namespace ECApi.Pritalia.Entities.Request
{
    using Newtonsoft.Json;


    public class SeriesItem
    {
        /// <summary>
        /// 系列编码
        /// </summary>
        public string series_code { get; set; }

        /// <summary>
        /// 系列名称
        /// </summary>
        public string series_name { get; set; }
    }
}
