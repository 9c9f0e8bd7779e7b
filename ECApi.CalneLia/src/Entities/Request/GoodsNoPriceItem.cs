using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Request
{
    /// <summary>
    /// 入库项,无价格
    /// </summary>
    [Serializable]
    public class GoodsNoPriceItem
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        public String item_code { get; set; }
        /// <summary>
        /// 规格编码
        /// </summary>
        public String sku_code { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int qty { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public String note { get; set; }
    }
}
