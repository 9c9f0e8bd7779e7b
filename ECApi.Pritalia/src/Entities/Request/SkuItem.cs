namespace ECApi.Pritalia.Entities.Request
{
    using Newtonsoft.Json;


    /// <summary>
    /// Sku
    /// </summary>
    public class SkuItem
    {
        /// <summary>
        /// 商品货号
        /// </summary>
        public string goods_sn { get; set; }

        /// <summary>
        /// 颜色编码
        /// </summary>
        public string color_code { get; set; }

        /// <summary>
        /// 颜色名称
        /// </summary>
        public string color_name { get; set; }

        /// <summary>
        /// 尺码编码
        /// </summary>
        public string size_code { get; set; }

        /// <summary>
        /// 尺码名称
        /// </summary>
        public string size_name { get; set; }

        /// <summary>
        /// sku编码
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// 条形码
        /// </summary>
        public string barcode { get; set; }

        /// <summary>
        /// 店铺码
        /// </summary>
        public string sta_barcode { get; set; }

        /// <summary>
        /// 市场价
        /// </summary>
        public decimal market_price { get; set; }

        /// <summary>
        /// 供货价
        /// </summary>
        public decimal bzsj { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public decimal cbj { get; set; }
    }
}
