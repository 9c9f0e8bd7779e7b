using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    /// <summary>
    /// 单笔交易的详细信息
    /// </summary>
    [Serializable]
    public class Order
    {
        /// <summary>
        /// 交易编号
        /// </summary>
        public String code { get; set; }

        /// <summary>
        /// 总税额
        /// </summary>
        public decimal tax_amount { get; set; }

        /// <summary>
        /// 总数量
        /// </summary>
        public double qty { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal payment { get; set; }

        /// <summary>
        /// 是否审核
        /// </summary>
        public Boolean approve { get; set; }

        /// <summary>
        /// 是否货到付款
        /// </summary>
        public Boolean cod { get; set; }

        /// <summary>
        /// 是否取消
        /// </summary>
        public Boolean cancle { get; set; }

        /// <summary>
        /// 买家vip身份证
        /// </summary>
        public string vipIdCard { get; set; }

        /// <summary>
        /// 买家vip 邮箱
        /// </summary>
        public string vipEmail { get; set; }

        /// <summary>
        /// 会员真实姓名
        /// </summary>
        public string vipRealName { get; set; }

        /// <summary>
        /// 预存款帐户状态,  正常|禁用|锁定|冻结
        /// </summary>
        public string accountStatus { get; set; }

        /// <summary>
        /// 账户余额
        /// </summary>
        public decimal? accountAmount { get; set; }

        /// <summary>
        /// 订购状态
        /// </summary>
        public double assignState { get; set; }

        /// <summary>
        /// 渠道（如flag是obh／kj，这里就是对应的平台用户名）
        /// </summary>
        public String platform_code { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime createtime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? modifytime { get; set; }


        /// <summary>
        /// 处理时间
        /// </summary>
        public DateTime? dealtime { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        public DateTime? paytime { get; set; }

        /// <summary>
        /// 店铺名
        /// </summary>
        public String shop_name { get; set; }

        /// <summary>
        /// 店铺编码
        /// </summary>
        public String shop_code { get; set; }

        /// <summary>
        /// 出库仓库名称
        /// </summary>
        public String warehouse_name { get; set; }

        /// <summary>
        /// 出库仓库编码
        /// </summary>
        public String warehouse_code { get; set; }

        /// <summary>
        /// 物流名称
        /// </summary>
        public String express_name { get; set; }

        /// <summary>
        /// 物流公司编码
        /// </summary>
        public String express_code { get; set; }

        /// <summary>
        /// VIP会员昵称
        /// </summary>
        public String vip_name { get; set; }

        /// <summary>
        /// VIP会员编码
        /// </summary>
        public String vip_code { get; set; }

        /// <summary>
        /// 收件人
        /// </summary>
        public String receiver_name { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public String receiver_phone { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public String receiver_mobile { get; set; }

        /// <summary>
        /// 邮编
        /// </summary>
        public String receiver_zip { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public String receiver_address { get; set; }

        /// <summary>
        /// 地区
        /// </summary>
        public String receiver_area { get; set; }

        /// <summary>
        /// 订单备注
        /// </summary>
        public String buyer_memo { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public String seller_memo { get; set; }

        /// <summary>
        /// 备注,晚点添加
        /// </summary>
        public String seller_memo_late { get; set; }

        /// <summary>
        /// 邮费|Decimal(20,2)|否
        /// </summary>		
        public decimal post_fee { get; set; }

        /// <summary>
        /// 货到付款服务费|Decimal(20,2)|是
        /// </summary>		
        public decimal cod_fee { get; set; }

        /// <summary>
        /// 优惠金额|Decimal(20,2)|是
        /// </summary>		
        public decimal discount_fee { get; set; }

        /// <summary>
        /// 物流成本|Decimal(20,2)|是
        /// </summary>		
        public decimal post_cost { get; set; }

        /// <summary>
        /// 原始称重重量|Decimal(20,2)|是
        /// </summary>		
        public decimal weight_origin { get; set; }

        /// <summary>
        /// 订单实际支付金额|Decimal(20,2)|否
        /// </summary>		
        public decimal payment_amount { get; set; }

        /// <summary>
        /// 配货状态|Int||否
        /// </summary>		
        public double delivery_state { get; set; }

        /// <summary>
        /// 订单类型|String(20)|否
        /// </summary>		
        public String order_type_name { get; set; }

        /// <summary>
        /// 业务员姓名|String(30)|否
        /// </summary>		
        public String business_man { get; set; }

        /// <summary>
        /// 订单来源(OBH/KJ)|String(20)|否
        /// </summary>		
        public String platform_flag { get; set; }

        /// <summary>
        /// Nullable, so an order that has not been approved reads as null. createtime above is not
        /// nullable, so a missing value binds to DateTime.MinValue.
        /// </summary>
        public DateTime? approveDate { get; set; }

        /// <summary>
        /// Null until the order is posted to the books.
        /// </summary>
        public DateTime? accountDate { get; set; }

        /// <summary>
        /// 交易标签编码
        /// </summary>
        public String trade_tag_code { get; set; }

        /// <summary>
        /// 交易标签名称
        /// </summary>
        public String trade_tag_name { get; set; }

        /// <summary>
        /// 买家期望发货日期
        /// </summary>
        public DateTime? plan_delivery_date { get; set; }

        /// <summary>
        /// Line items. Money here is decimal but qty is Double, so qty times price needs a cast.
        /// OrderItem.post_fee, discount_fee and amount_after are strings and must be parsed before
        /// any sum.
        /// </summary>
        public OrderItem[] details { get; set; }

        /// <summary>
        /// May be null or empty, for example for cash on delivery; the sum of payments need not
        /// equal payment or payment_amount, since these are separate fields.
        /// </summary>
        public oPayment[] payments { get; set; }

        /// <summary>
        /// Null when the service returns no invoice key. An empty array means none.
        /// </summary>
        public oInvoice[] invoices { get; set; }

        /// <summary>
        /// An order can have several deliveries. Each one carries its own warehouse and express
        /// codes, which may differ from warehouse_code and express_code on the order.
        /// </summary>
        public oDelivery[] deliverys { get; set; }
    }
}
