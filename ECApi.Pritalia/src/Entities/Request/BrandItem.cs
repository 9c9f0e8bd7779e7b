namespace ECApi.Pritalia.Entities.Request
{
    using Newtonsoft.Json;

    /// <summary>
    /// Brand record in the shape the remote system accepts.
    /// </summary>
    public class BrandItem
    {
        /// <summary>
        /// 品牌编码
        /// </summary>
        public string brand_code { get; set; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brand_name { get; set; }

        /// <summary>
        /// 品牌描述
        /// </summary>
        public string brand_desc { get; set; }
    }
}
