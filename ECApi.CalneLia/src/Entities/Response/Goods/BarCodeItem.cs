using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Goods
{
    /// <summary>
    /// barcode 对象
    /// </summary>
    [Serializable]
    public class BarCodeItem
    {
        /// <summary>
        /// id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public String barcode { get; set; }
        /// <summary>
        /// 商品Id
        /// </summary>
        public string item_id { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_code { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string item_name { get; set; }
        /// <summary>
        /// 规格Id
        /// </summary>
        public string sku_id { get; set; }
        /// <summary>
        /// 规格编码
        /// </summary>
        public string sku_code { get; set; }
        /// <summary>
        /// 规格名称
        /// </summary>
        public string sku_name { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime create_time { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime modify_time { get; set; }
        /// <summary>
        /// 是否删除
        /// </summary>
        public bool is_del { get; set; }
    }
}
