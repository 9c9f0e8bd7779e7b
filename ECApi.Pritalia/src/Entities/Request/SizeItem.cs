namespace ECApi.Pritalia.Entities.Request
{
    using Newtonsoft.Json;

    /// <summary>
    /// Size record in the shape the remote system accepts.
    /// </summary>
    public class SizeItem
    {
        /// <summary>
        /// 尺码编码
        /// </summary>
        public string size_code { get; set; }

        /// <summary>
        /// 尺码名称
        /// </summary>
        public string size_name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string size_note { get; set; }
    }
}
