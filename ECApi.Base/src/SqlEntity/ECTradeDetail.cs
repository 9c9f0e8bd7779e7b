/*
 * Describes one line of a sales order, identified by the identity Id and linked to its ECTrade
 * through TradeId, which here is optional. It mirrors the goods, colour, size, spec and price
 * fields of ECReturnDetail. However, Quantity here is an int rather than a decimal, and
 * DiscountAmount is a nullable decimal? that may stay null.
 */
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>销售单</summary>
    [PK("Id", true)]
    public class ECTradeDetail
    {
        /// <summary>自编号</summary>		
		[Field(true, IsIdentity = true, Description = "自编号", IsRequired = true)]
        public long Id { get; set; }

        /// <summary>单号</summary>		
		[Field(true, Description = "单号")]
        public string TradeId { get; set; }

        /// <summary>销售状态</summary>		
		[Field(true, Description = "销售状态")]
        public string Status { get; set; }

        /// <summary>货品编号</summary>		
		[Field(true, Description = "货品编号", IsRequired = true)]
        public long GoodsId { get; set; }

        /// <summary>颜色编号</summary>		
		[Field(true, Description = "颜色编号", IsRequired = true)]
        public long ColorId { get; set; }

        /// <summary>尺码编号</summary>		
		[Field(true, Description = "尺码编号", IsRequired = true)]
        public long SizeId { get; set; }

        /// <summary>规格编号</summary>		
		[Field(true, Description = "规格编号", IsRequired = true)]
        public long SpecId { get; set; }

        /// <summary>零售价</summary>		
		[Field(true, Description = "零售价", IsRequired = true)]
        public decimal UnitPrice { get; set; }

        /// <summary>折扣价</summary>		
		[Field(true, Description = "折扣价", IsRequired = true)]
        public decimal DiscountPrice { get; set; }

        /// <summary>折扣</summary>		
		[Field(true, Description = "折扣", IsRequired = true)]
        public decimal Discount { get; set; }

        /// <summary>优惠金额</summary>		
		[Field(true, Description = "优惠金额")]
        public decimal? DiscountAmount { get; set; }

        /// <summary>数量</summary>		
		[Field(true, Description = "数量", IsRequired = true)]
        public int Quantity { get; set; }

		[Field(true)]
        public string QrAntiFakeValue { get; set; }

		/// <summary>
		/// CustomerId on the line sits beside ECTrade.CustomerId on the header, and nothing in
		/// these classes keeps them equal.
		/// </summary>
		[Field(true)]
        public string CustomerId { get; set; }

		[Field(true)]
        public string SalesmanID { get; set; }

		[Field(true)]
        public string SaleSceneId { get; set; }

        /// <summary>是否缺货</summary>		
		[Field(true, Description = "是否缺货")]
        public bool? IsShortage { get; set; }

		/// <summary>
		/// RetailPrice is optional while UnitPrice is required, and a null here is not the same as
		/// 0.
		/// </summary>
		[Field(true)]
        public decimal? RetailPrice { get; set; }

		/// <summary>
		/// SourceType is a required int, so a new line holds 0 until it is set.
		/// </summary>
		[Field(true, IsRequired = true)]
        public int SourceType { get; set; }

		[Field(true)]
        public string ShareVipNo { get; set; }

		/// <summary>
		/// SaleSceneContentGoodsId is a long? that stays null when not set, alongside the string
		/// SaleSceneId.
		/// </summary>
		[Field(true)]
        public long? SaleSceneContentGoodsId { get; set; }
    }
}
