namespace ECApi.CalneLia.Entities.Response.Trade
{
    /// <summary>
    /// 退单-支付单数据
    /// </summary>
    public class PayMent
    {
        /// <summary>
        /// 金额
        /// </summary>
        public double payment { get; set; }
        /// <summary>
        /// 账户
        /// </summary>
        public string account { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        public string pay_type_code { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string pay_time { get; set; }
    }
}
