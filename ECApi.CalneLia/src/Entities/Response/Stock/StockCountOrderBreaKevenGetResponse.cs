/*
 * Wraps a list of stock-count profit-and-loss lines with a total, and inherits the shared result
 * fields from GyJsonResult.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// total is stored separately and is not derived from the array length.
    /// </summary>
    [Serializable]
    public class StockCountOrderBreaKevenGetResponse:GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 盘点损益明细列表
        /// </summary>
        public StockCountOrderBreakeven[] stockCountOrderBreakevenList { get; set; }
    }
}
