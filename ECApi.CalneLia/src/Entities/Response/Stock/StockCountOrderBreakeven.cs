using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// One profit/loss line from a count. qty_diff and cost_diff are signed: a negative value means
    /// a shortage and a positive value a surplus.
    /// </summary>
    [Serializable]
    public class StockCountOrderBreakeven
    {
        /// <summary>
        /// 平台分配的原始ID|是
        /// </summary>
        public string item_id { get; set; }
        /// <summary>
        /// 平台分配的原始规格ID|是
        /// </summary>
        public string item_sku_id { get; set; }
        /// <summary>
        /// 商品编码|是
        /// </summary>
        public string item_code { get; set; }
        /// <summary>
        /// 商品名称|是
        /// </summary>
        public string item_name { get; set; }
        /// <summary>
        /// 规格编码|是
        /// </summary>
        public string sku_code { get; set; }
        /// <summary>
        /// 规格名称|是
        /// </summary>
        public string sku_note { get; set; }
        /// <summary>
        /// 差异数量|是
        /// </summary>
        public double qty_diff { get; set; }
        /// <summary>
        /// 差异成本金额|是
        /// </summary>
        public double cost_diff { get; set; }
    }
}
