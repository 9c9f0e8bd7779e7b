using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Request
{
    /// <summary>
    /// 商品对象
    /// </summary>
    [Serializable]
    public class GoodsBarCodeItem
    {
        /// <summary>
        /// barCode
        /// </summary>
        public String barcode { get; set; }
        /// <summary>
        /// 物品编码
        /// </summary>
        public String item_code { get; set; }
        /// <summary>
        /// 规格编码
        /// </summary>
        public String sku_code { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public String qty { get; set; }
        /// <summary>
        /// 原价
        /// </summary>
        public String originPrice { get; set; }
        /// <summary>
        /// 单价
        /// </summary>
        public String price { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public String note { get; set; }
    }
}
