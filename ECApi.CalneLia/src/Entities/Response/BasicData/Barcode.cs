using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// Response 查询商品条码结果
    /// </summary>
    [Serializable]
    public class Barcode
    {
        /// <summary>
        /// 条形码
        /// </summary>
        public string barcode { get; set; }
        /// <summary>
        /// 物品编码
        /// </summary>
        public string item_code { get; set; }
        /// <summary>
        /// 品名
        /// </summary>
        public string item_name { get; set; }
        /// <summary>
        /// 规格编码
        /// </summary>
        public string sku_code { get; set; }
        /// <summary>
        /// 规格名称
        /// </summary>
        public string sku_name { get; set; }
    }
}
