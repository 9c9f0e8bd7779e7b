namespace ECApi.Pritalia.Entities.Request
{
    using Newtonsoft.Json;

    /// <summary>
    /// Color record in the shape the remote system accepts.
    /// </summary>
    public class ColorItem
    {
        /// <summary>
        /// 颜色编码
        /// </summary>
        public string color_code { get; set; }

        /// <summary>
        /// 颜色名称
        /// </summary>
        public string color_name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string color_note { get; set; }
    }
}
