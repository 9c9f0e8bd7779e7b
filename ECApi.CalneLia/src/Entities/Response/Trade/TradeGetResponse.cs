using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    /// <summary>
    /// OMS【订单列表】
    /// </summary>
    [Serializable]
    public class TradeGetResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 订单列表
        /// </summary>
        public Order[] orders { get; set; }
    }
}
