using System;
using System.Collections.Generic;

namespace ECApi.CalneLia.Entities.Request.Trade
{
    /// <summary>
    /// 新增订单
    /// </summary>
    [Serializable]
    public class TradeAddRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. refund is an int and cod is a bool, so both are always
        /// present with a value, even when the caller does not set them.
        /// </summary>
        public TradeAddRequest()
        {
            // The service method for creating a new order.
            method = "gy.erp.trade.add";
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
        /// 邮资
        /// </summary>
        public decimal post_fee { get; set; }

        /// <summary>
        /// 商品明细列表
        /// </summary>
        public List<Trade_GoodsItem> details { get; set; }

        /// <summary>
        /// 支付明细列表
        /// </summary>
        public List<PaymentItem> payments { get; set; }
    }

    /// <summary>
    /// 支付明细
    /// </summary>
    public class PaymentItem
    {
        /// <summary>
        /// 支付方式代码
        /// </summary>
        public string pay_type_code { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal payment { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        public string paytime { get; set; }

        /// <summary>
        /// 支付交易号
        /// </summary>
        public string pay_code { get; set; }

        /// <summary>
        /// 支付账号
        /// </summary>
        public string account { get; set; }
    }

    /// <summary>
    /// 发票信息
    /// </summary>
    public class InvoiceItem
    {
        /// <summary>
        /// 发票类型 1 个人 2 公司
        /// </summary>
        public int invoice_type { get; set; }

        /// <summary>
        /// 发票抬头类型 0 个人 1 单位
        /// </summary>
        public int invoice_title_type { get; set; }

        /// <summary>
        /// 发票类型名目 1 明细 2 办公用品 3 耗材用品 4 福利用品 5 大类
        /// </summary>
        public int invoice_type_name { get; set; }

        /// <summary>
        /// 发票抬头
        /// </summary>
        public string invoice_title { get; set; }

        /// <summary>
        /// 发票内容
        /// </summary>
        public string invoice_content { get; set; }

        /// <summary>
        /// 发票纳税人识别号
        /// </summary>
        public string invoice_tex_payer_num { get; set; }

        /// <summary>
        /// 发票金额
        /// </summary>
        public decimal invoice_amount { get; set; }
    }

    /// <summary>
    /// 订单商品明细
    /// </summary>
    public class Trade_GoodsItem : GoodsItem
    {
        /// <summary>
        /// 交易子单号
        /// </summary>
        public string oid { get; set; }
    }
}
