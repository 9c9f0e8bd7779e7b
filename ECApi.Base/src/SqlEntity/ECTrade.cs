/*
 * Describes one sales order header, keyed by the string TradeId and owned by a branch through the
 * long BranchId. The order lines sit in Details (ECTradeDetail) and the payments in Pays
 * (ECTradePay). Both child types carry the order number in their own TradeId or TradeID property,
 * and ECReturn points back here with its TradeId. Money is spread over required decimals
 * (TotalAmount, PaymentAmount, PostFee, DiscountAmount) and optional decimal? adjustments such as
 * IntegralDiscount, CouponsAmount, PickupCouponsAmount and FreightPromotionAmount, and the class
 * computes none of them from the others. As in the other entities, every non-nullable value type
 * is marked IsRequired, while the audit fields here are nullable.
 */
using System;
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// TradeId is a string key without IsIdentity, and the PK attribute has no second argument,
    /// unlike ECTradeDetail and ECTradePay, whose identity keys pass true. Nothing in this class
    /// generates the number, so the caller must supply it.
    /// </summary>
    [PK("TradeId")]
    public class ECTrade
    {
        /// <summary>交易编号</summary>		
		[Field(true, Description = "交易编号", IsRequired = true)]
        public string TradeId { get; set; }

        /// <summary>所属公司</summary>		
		[Field(true, Description = "所属公司", IsRequired = true)]
        public long BranchId { get; set; }

        /// <summary>店铺编号</summary>		
		[Field(true, Description = "店铺编号", IsRequired = true)]
        public string CustomerId { get; set; }

        /// <summary>订单来源</summary>		
		[Field(true, Description = "订单来源", IsRequired = true)]
        public string TradeFrom { get; set; }

        /// <summary>会员编号</summary>		
		[Field(true, Description = "会员编号")]
        public string VIPNo { get; set; }

        /// <summary>状态</summary>		
		[Field(true, Description = "状态", IsRequired = true)]
        public string Status { get; set; }

        /// <summary>交易时间</summary>		
		[Field(true, Description = "交易时间", IsRequired = true)]
        public DateTime TradeTime { get; set; }

        /// <summary>支付时间</summary>		
		[Field(true, Description = "支付时间")]
        public DateTime? PayTime { get; set; }

        /// <summary>发货时间</summary>		
		[Field(true, Description = "发货时间")]
        public DateTime? SendTime { get; set; }

        /// <summary>完成时间</summary>		
		[Field(true, Description = "完成时间")]
        public DateTime? FinishedTime { get; set; }

        /// <summary>发货方式</summary>		
		[Field(true, Description = "发货方式")]
        public string ReceiverWay { get; set; }

        /// <summary>收货人</summary>		
		[Field(true, Description = "收货人")]
        public string ReceiverName { get; set; }

        /// <summary>手机</summary>		
		[Field(true)]
        public string ReceiverPhone { get; set; }

        /// <summary>收货省份</summary>		
		[Field(true, Description = "收货省份")]
        public string ReceiverState { get; set; }

        /// <summary>收货城市</summary>		
		[Field(true, Description = "收货城市")]
        public string ReceiverCity { get; set; }

        /// <summary>收货街道</summary>		
		[Field(true, Description = "收货街道")]
        public string ReceiverDistrict { get; set; }

        /// <summary>收货地址</summary>		
		[Field(true, Description = "收货地址")]
        public string Address { get; set; }

        /// <summary>买家备注</summary>		
		[Field(true, Description = "买家备注")]
        public string BuyerRemark { get; set; }

        /// <summary>支付方式</summary>		
		[Field(true, Description = "支付方式", IsRequired = true)]
        public string PayWay { get; set; }

        /// <summary>总金额</summary>		
		[Field(true, Description = "总金额", IsRequired = true)]
        public decimal TotalAmount { get; set; }

        /// <summary>支付金额</summary>		
		[Field(true, Description = "支付金额", IsRequired = true)]
        public decimal PaymentAmount { get; set; }

        /// <summary>邮费</summary>		
		[Field(true, Description = "邮费", IsRequired = true)]
        public decimal PostFee { get; set; }

        /// <summary>折扣金额</summary>		
		[Field(true, Description = "折扣金额", IsRequired = true)]
        public decimal DiscountAmount { get; set; }

        /// <summary>使用积分</summary>		
		[Field(true, Description = "使用积分", IsRequired = true)]
        public int UseIntegral { get; set; }

        /// <summary>积分抵减金额</summary>		
		[Field(true, Description = "积分抵减金额")]
        public decimal? IntegralDiscount { get; set; }

        /// <summary>卖家备注</summary>		
		[Field(true, Description = "卖家备注")]
        public string SellerRemark { get; set; }

        /// <summary>物流公司</summary>		
		[Field(true, Description = "物流公司")]
        public string LogisticsID { get; set; }

        /// <summary>物流单号</summary>		
		[Field(true, Description = "物流单号")]
        public string ExpressNo { get; set; }

        /// <summary>是否免费</summary>		
		[Field(true, Description = "是否免费")]
        public bool? IsFeeFace { get; set; }

        /// <summary>创建时间</summary>		
		[Field(true, Description = "创建时间")]
        public DateTime? CreateTime { get; set; }

        /// <summary>创建人编号</summary>		
		[Field(true, Description = "创建人编号")]
        public long? CreateUserId { get; set; }

        /// <summary>创建人</summary>		
		[Field(true, Description = "创建人")]
        public string CreateUserName { get; set; }

        /// <summary>更新时间</summary>		
		[Field(true, Description = "更新时间")]
        public DateTime? UpdateTime { get; set; }

        /// <summary>更新人编号</summary>		
		[Field(true, Description = "更新人编号")]
        public long? UpdateUserId { get; set; }

        /// <summary>更新人</summary>		
		[Field(true, Description = "更新人")]
        public string UpdateUserName { get; set; }

        /// <summary>时间戳</summary>		
		[Field(true, Description = "时间戳", IsRequired = true)]
        public byte[] Version { get; set; }

		/// <summary>
		/// PayBillID is an optional header-level string. Each ECTradePay row also has its own
		/// PayBillId, spelled with a lower-case d, and this class does not keep the two in step.
		/// </summary>
		[Field(true)]
        public string PayBillID { get; set; }

        /// <summary>是否已打印</summary>		
		[Field(true, Description = "是否已打印")]
        public bool? IsPrint { get; set; }

		/// <summary>
		/// IsGroupPurchase is a plain, required bool, so a new instance reads false rather than
		/// null, unlike the nullable IsPrint above.
		/// </summary>
		[Field(true, IsRequired = true)]
        public bool IsGroupPurchase { get; set; }

		/// <summary>
		/// CouponsId and CouponsAmount form one optional pair, and both start as null.
		/// </summary>
		[Field(true)]
        public string CouponsId { get; set; }

		/// <summary>
		/// Null here means no amount was recorded, which differs from an explicit 0.
		/// </summary>
		[Field(true)]
        public decimal? CouponsAmount { get; set; }

		/// <summary>
		/// The header holds a single PaymentID, while Pays can hold several ECTradePay rows, each
		/// with its own PaymentID. Nothing here checks that they agree.
		/// </summary>
		[Field(true)]
        public string PaymentID { get; set; }

        /// <summary>发货店铺</summary>		
		[Field(true, Description = "发货店铺")]
        public string SendCustomer { get; set; }

        /// <summary>是否抢单</summary>		
		[Field(true, Description = "是否抢单", IsRequired = true)]
        public bool IsGrab { get; set; }

		/// <summary>
		/// SaleSendTurn is an int?, so null and 0 are different states. SaleSendTurnTime and
		/// SaleSendTurnDesc further down share its name prefix and are equally optional.
		/// </summary>
		[Field(true)]
        public int? SaleSendTurn { get; set; }

		/// <summary>
		/// IsIntegralShop is required and defaults to false. It sits apart from UseIntegral, a
		/// required int that is 0 by default, and from the nullable IntegralDiscount, and the class
		/// ties none of them together.
		/// </summary>
		[Field(true, IsRequired = true)]
        public bool IsIntegralShop { get; set; }

        /// <summary>关闭原因</summary>		
		[Field(true, Description = "关闭原因")]
        public string CloseDesc { get; set; }

        /// <summary>平台单号</summary>		
		[Field(true, Description = "平台单号")]
        public string PlatformCode { get; set; }

        /// <summary>手工单号</summary>		
		[Field(true, Description = "手工单号")]
        public string ManualNo { get; set; }

		/// <summary>
		/// IDCardNo and RealName are optional strings with no Description, and both start as null.
		/// </summary>
		[Field(true)]
        public string IDCardNo { get; set; }

		[Field(true)]
        public string RealName { get; set; }

        /// <summary>送货日期</summary>		
		[Field(true, Description = "送货日期")]
        public DateTime? ReceiverDate { get; set; }

        /// <summary>送货类型</summary>		
		[Field(true, Description = "送货类型")]
        public string SendType { get; set; }

        /// <summary>街道</summary>		
		[Field(true, Description = "街道")]
        public string ReceiverStreet { get; set; }

        /// <summary>处理时间</summary>		
		[Field(true, Description = "处理时间")]
        public DateTime? SaleSendTurnTime { get; set; }

        /// <summary>处理说明</summary>		
		[Field(true, Description = "处理说明")]
        public string SaleSendTurnDesc { get; set; }

        /// <summary>OpenId</summary>		
		[Field(true, Description = "OpenId")]
        public string OpenId { get; set; }

        /// <summary>单据类型</summary>		
		[Field(true, Description = "单据类型")]
        public string BillType { get; set; }

        /// <summary>单据说明</summary>		
		[Field(true, Description = "单据说明")]
        public string BillDesc { get; set; }

        /// <summary>单据编号</summary>		
		[Field(true, Description = "单据编号")]
        public string BillId { get; set; }

		/// <summary>
		/// PickupCouponsId and PickupCouponsAmount mirror the CouponsId and CouponsAmount pair in
		/// shape: an optional string and a decimal? amount, both null on a new instance.
		/// </summary>
		[Field(true)]
        public string PickupCouponsId { get; set; }

		[Field(true)]
        public decimal? PickupCouponsAmount { get; set; }

        /// <summary>银联支付店铺</summary>		
		[Field(true, Description = "银联支付店铺")]
        public string UnionPayCustId { get; set; }

        /// <summary>银联支付主账店铺</summary>		
		[Field(true, Description = "银联支付主账店铺")]
        public string MainUnionPayCustId { get; set; }

        /// <summary>支付到期时间</summary>		
		[Field(true, Description = "支付到期时间")]
        public DateTime? PayEndTime { get; set; }

        /// <summary>邮费减免</summary>		
		[Field(true, Description = "邮费减免")]
        public decimal? FreightPromotionAmount { get; set; }

		/// <summary>
		/// Unlike ECReturn.Details, this list carries a Field attribute. It has no initialiser, so
		/// it is null on a new ECTrade, and code must assign a list before calling Add on it.
		/// </summary>
		[Field(true)]
        public List<ECTradeDetail> Details { get; set; }

		/// <summary>
		/// Pays is likewise null until assigned. Each ECTradePay in it names its order through
		/// TradeID, and nothing here forces that value to equal this TradeId.
		/// </summary>
		[Field(true)]
        public List<ECTradePay> Pays { get; set; }
    }
}
