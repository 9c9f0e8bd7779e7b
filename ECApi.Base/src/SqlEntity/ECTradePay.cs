using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>销售单支付</summary>
    [PK("AutoId", true)]
    public class ECTradePay
    {
        /// <summary>自编号</summary>		
		[Field(true, IsIdentity = true, Description = "自编号", IsRequired = true)]
        public long AutoId { get; set; }

        /// <summary>订单编号</summary>		
		[Field(true, Description = "订单编号", IsRequired = true)]
        public string TradeID { get; set; }

        /// <summary>支付编号</summary>		
		[Field(true, Description = "支付编号", IsRequired = true)]
        public string PaymentID { get; set; }

        /// <summary>支付名词</summary>		
		[Field(true, Description = "支付名词", IsRequired = true)]
        public string PaymentName { get; set; }

        /// <summary>支付金额</summary>		
		[Field(true, Description = "支付金额", IsRequired = true)]
        public decimal PayMoney { get; set; }

        /// <summary>余额</summary>		
		[Field(true, Description = "余额", IsRequired = true)]
        public decimal Balance { get; set; }

        /// <summary>支付备注</summary>		
		[Field(true, Description = "支付备注")]
        public string Remark { get; set; }

        /// <summary>支付单号</summary>		
		[Field(true, Description = "支付单号")]
        public string PayBillId { get; set; }
    }
}
