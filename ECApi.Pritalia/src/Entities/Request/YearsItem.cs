namespace ECApi.Pritalia.Entities.Request
{
    using Newtonsoft.Json;

    /// <summary>
    /// Year record in the shape the remote system accepts.
    /// </summary>
    public class YearsItem
    {
        /// <summary>
        /// 年份编码
        /// </summary>
        public string year_code { get; set; }

        /// <summary>
        /// 年份名称
        /// </summary>
        public string year_name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string year_note { get; set; }
    }
}
