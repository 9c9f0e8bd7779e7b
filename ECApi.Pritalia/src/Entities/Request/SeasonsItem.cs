/*
 * A plain season record: a code and its display name, serialized under the property names as
 * written.
 */
namespace ECApi.Pritalia.Entities.Request
{
    using Newtonsoft.Json;

    public class SeasonsItem
    {
        /// <summary>
        /// 季节编码
        /// </summary>
        public string season_code { get; set; }

        /// <summary>
        /// 季节名称
        /// </summary>
        public string season_name { get; set; }
    }
}
