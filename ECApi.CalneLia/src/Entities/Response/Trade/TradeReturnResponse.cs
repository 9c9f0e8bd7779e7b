using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    /// <summary>
    /// OMS【退单列表】
    /// </summary>
    [Serializable]
    public class TradeReturnResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 退单列表
        /// </summary>
        public TradeReturn[] tradeReturns { get; set; }
    }
}
