using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// 【入库单查询接口】
    /// </summary>
    [Serializable]
    public class StockOtherInGetResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 订单列表
        /// </summary>
        public StockOtherIn[] order_list { get; set; }
    }
}
