/*
 * Carries a list of stock-count orders, each holding its breakeven lines, plus a total and the
 * GyJsonResult base fields.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    [Serializable]
    public class StockCountOrderGetResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 盘点单列表
        /// </summary>
        public StockCountOrder[] stockCountOrderList { get; set; }
    }
}
