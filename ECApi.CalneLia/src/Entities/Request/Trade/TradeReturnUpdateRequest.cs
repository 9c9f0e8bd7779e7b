namespace ECApi.CalneLia.Entities.Request.Trade
{
    /// <summary>
    /// 退货退款--历史单退货中间表状态流转接口 
    /// </summary>
    public class TradeReturnUpdateRequest:GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. The return sub-order is identified by tid together with oid.
        /// </summary>
        public TradeReturnUpdateRequest()
        {
            // The method name here is the refund update call, even though the class is named for
            // returns.
            method = "gy.erp.trade.refund.update";
        }
        /// <summary>
        /// 交易单号
        /// </summary>
        public string tid { get; set; }

        /// <summary>
        /// 交易子单号
        /// </summary>
        public string oid { get; set; }

        /// <summary>
        /// 退货子订单状态
        /// </summary>
        public int refund_state { get; set; }
    }
}
