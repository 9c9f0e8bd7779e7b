using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// 【出库单查询接口】
    /// </summary>
    [Serializable]
    public class StockOtherOutGetResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 订单列表
        /// </summary>
        public StockOtherOut[] order_list { get; set; }
    }
}
