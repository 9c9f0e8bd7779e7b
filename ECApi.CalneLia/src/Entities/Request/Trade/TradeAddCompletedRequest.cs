using System;
using System.Collections.Generic;

namespace ECApi.CalneLia.Entities.Request.Trade
{
    /// <summary>
    /// 新增已完成订单请求参数。
    /// </summary>
    [Serializable]
    public class TradeAddCompletedRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. Every other field is left at its type default until the
        /// caller sets it.
        /// </summary>
        public TradeAddCompletedRequest()
        {
            // Calls the completed-order method, not the plain order add method. The fields are the
            // same as TradeAddRequest except that post_fee is absent.
            method = "gy.erp.trade.addCompleted";
        }
        /// <summary>
        /// 订单类型 必填,值列表 order_type_code 如果传空工作流可以自动匹配,
        /// ，代码应做相应处理
        /// </summary>
        public string order_type_code { get; set; }

        /// <summary>
        /// 是否敏感订单 必填 -1审核组 1财务组
        /// </summary>
        public int refund { get; set; }

        /// <summary>
        /// 是否货到付款
        /// </summary>
        public bool cod { get; set; }

        /// <summary>
        /// 平台编码
        /// </summary>
        public string platform_code { get; set; }

        /// <summary>
        /// 店铺代码
        /// </summary>
        public string shop_code { get; set; }

        /// <summary>
        /// 仓库代码
        /// </summary>
        public string warehouse_code { get; set; }

        /// <summary>
        /// 快递代码
        /// </summary>
        public string express_code { get; set; }

        /// <summary>
        /// 会员代码
        /// </summary>
        public string vip_code { get; set; }

        /// <summary>
        /// 会员名称
        /// </summary>
        public string vip_name { get; set; }

        /// <summary>
        /// 收货人
        /// </summary>
        public string receiver_name { get; set; }

        /// <summary>
        /// 收货地址
        /// </summary>
        public string receiver_address { get; set; }

        /// <summary>
        /// 收货邮编
        /// </summary>
        public string receiver_zip { get; set; }

        /// <summary>
        /// 收货省
        /// </summary>
        public string receiver_province { get; set; }

        /// <summary>
        /// 收货市
        /// </summary>
        public string receiver_city { get; set; }

        /// <summary>
        /// 收货地区
        /// </summary>
        public string receiver_district { get; set; }

        /// <summary>
        /// 收货手机
        /// </summary>
        public string receiver_mobile { get; set; }

        /// <summary>
        /// 交易时间
        /// </summary>
        public DateTime deal_datetime { get; set; }

        /// <summary>
        /// 卖家备注
        /// </summary>
        public string seller_memo { get; set; }

        /// <summary>
        /// 商品明细列表
        /// </summary>
        public List<Trade_GoodsItem> details { get; set; }

        /// <summary>
        /// 支付明细列表
        /// </summary>
        public List<PaymentItem> payments { get; set; }


    }
}
