using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// 【杂出单找新单-明细】
    /// </summary>
    [Serializable]
    public class StockOtherOutDetailItem
    {
        /// <summary>
        /// 数量|是
        /// </summary>
        public string qty { get; set; }
        /// <summary>
        /// 平台采购单或损益单数量|是
        /// </summary>
        public string stock_qty { get; set; }
        /// <summary>
        /// 已出库数量|否
        /// </summary>
        public string outstore_qty { get; set; }
        /// <summary>
        /// 商品编码|是
        /// </summary>
        public string item_code { get; set; }
        /// <summary>
        /// 规格编码|是
        /// </summary>
        public string sku_code { get; set; }
    }
}
