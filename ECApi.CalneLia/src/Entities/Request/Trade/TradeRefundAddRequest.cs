using System.Collections.Generic;

namespace ECApi.CalneLia.Entities.Request.Trade
{
    /// <summary>
    /// 新增退款单
    /// </summary>
    public class TradeRefundAddRequest:GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. amount is a decimal, so it is always present and is 0 when
        /// not set.
        /// </summary>
        public TradeRefundAddRequest()
        {
            // The service method for adding a refund.
            method = "gy.erp.trade.refund.add";
        }
        /// <summary>
        /// 退款单编号
        /// </summary>
        public string refund_code { get; set; }

        /// <summary>
        /// 退款类型:1取消退款,2仅退款,3退货退款,4其他
        /// </summary>
        public int refund_type { get; set; }

        /// <summary>
        /// 退款原因
        /// </summary>
        public string refund_reason { get; set; }

        /// <summary>
        /// 交易编号
        /// </summary>
        public string trade_code { get; set; }

        /// <summary>
        /// 退款仓库类型代码
        /// </summary>
        public string type_code { get; set; }

        /// <summary>
        /// 店铺代码
        /// </summary>
        public string shop_code { get; set; }

        /// <summary>
        /// 会员代码
        /// </summary>
        public string vip_code { get; set; }

        /// <summary>
        /// 退款方式代码
        /// </summary>
        public string payment_type_code { get; set; }

        /// <summary>
        /// 退款总金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }

        /// <summary>
        /// 退款明细
        /// </summary>
        public List<GoodsBarCodeItem> item_detail { get; set; }

    }
}
