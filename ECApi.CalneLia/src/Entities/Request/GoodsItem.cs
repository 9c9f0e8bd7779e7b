using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Request
{
    /// <summary>
    /// 商品对象
    /// </summary>
    [Serializable]
    public class GoodsItem
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        public String item_code { get; set; }
        /// <summary>
        /// 规格编码 无规格传空值
        /// </summary>
        public String sku_code { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public String qty { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public String price { get; set; }
        /// <summary>
        /// 原价
        /// </summary>
        public String origin_price { get; set; }
        /// <summary>
        /// 唯一码非必须
        /// </summary>
        public String uniqueCode { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public String note { get; set; }
    }
}
