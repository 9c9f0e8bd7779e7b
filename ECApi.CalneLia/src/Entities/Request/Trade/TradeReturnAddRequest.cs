using System.Collections.Generic;

namespace ECApi.CalneLia.Entities.Request.Trade
{
    /// <summary>
    /// 新增退货单
    /// </summary>
    public class TradeReturnAddRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. The return lines and the refund lines are separate lists.
        /// </summary>
        public TradeReturnAddRequest()
        {
            // The service method for adding a return.
            method = "gy.erp.trade.return.add";
        }
        /// <summary>
        /// 退货仓库类型代码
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
        /// 备注
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// 交易编号
        /// </summary>
        public string trade_code { get; set; }

        /// <summary>
        /// 原平台订单号
        /// </summary>
        public string trade_platform_code { get; set; }



        /// <summary>
        /// 入库仓库代码
        /// </summary>
        public string warehousein_code { get; set; }


        /// <summary>
        /// 快递公司名称
        /// </summary>
        public string express_name { get; set; }

        /// <summary>
        /// 退货运单号:快递运单号
        /// </summary>
        public string express_num { get; set; }

        /// <summary>
        /// 收货人
        /// </summary>
        public string receiver_name { get; set; }

        /// <summary>
        /// 收货人电话
        /// </summary>
        public string receiver_phone { get; set; }

        /// <summary>
        /// 收货地址邮编
        /// </summary>
        public string receiver_zip { get; set; }

        /// <summary>
        /// 收货人省
        /// </summary>
        public string receiver_province { get; set; }

        /// <summary>
        /// 收货人市
        /// </summary>
        public string receiver_city { get; set; }

        /// <summary>
        /// 收货人区/县
        /// </summary>
        public string receiver_district { get; set; }

        /// <summary>
        /// 收货地址
        /// </summary>
        public string receiver_address { get; set; }

        /// <summary>
        /// 退货商品明细
        /// </summary>
        public List<RefundGoodsItem> item_detail { get; set; }

        /// <summary>
        /// 退款明细
        /// </summary>
        public List<RefundItem> refund_detail { get; set; }
    }


    /// <summary>
    /// One payment entry to refund. The time is a string, so its format is passed through exactly
    /// as the caller writes it.
    /// </summary>
    public class RefundItem
    {
        /// <summary>
        /// 支付方式
        /// </summary>
        public string pay_type_code { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal payment { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        public string pay_time { get; set; }

        /// <summary>
        /// 支付账号
        /// </summary>
        public string account { get; set; }
    }

    /// <summary>
    /// One returned goods line. Quantity and amounts are strings, so any number formatting is left
    /// to the caller.
    /// </summary>
    public class RefundGoodsItem
    {
        /// <summary>
        /// 商品条码
        /// </summary>
        public string barcode { get; set; }

        /// <summary>
        /// 商品代码
        /// </summary>
        public string item_code { get; set; }

        /// <summary>
        /// 规格代码
        /// </summary>
        public string sku_code { get; set; }

        /// <summary>
        /// 退货数量
        /// </summary>
        public string qty { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public string originPrice { get; set; }

        /// <summary>
        /// 优惠前实际价格
        /// </summary>
        public string price { get; set; }

        /// <summary>
        /// 商品备注
        /// </summary>
        public string note { get; set; }

        /// <summary>
        /// 优惠前总额
        /// </summary>
        public string amount { get; set; }

        /// <summary>
        /// 优惠额
        /// </summary>
        public string discountFee { get; set; }

        /// <summary>
        /// 优惠后总额
        /// </summary>
        public string amountAfter { get; set; }

        /// <summary>
        /// 邮费
        /// </summary>
        public string postFee { get; set; }

    }
}
