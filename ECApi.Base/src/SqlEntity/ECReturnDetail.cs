using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>退货单明细</summary>
    [PK("Id", true)]
    public class ECReturnDetail
    {
        /// <summary>自编号</summary>		
		[Field(true, IsIdentity = true, Description = "自编号", IsRequired = true)]
        public long Id { get; set; }

        /// <summary>单号</summary>		
		[Field(true, Description = "单号", IsRequired = true)]
        public string ReturnId { get; set; }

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
		[Field(true, Description = "优惠金额", IsRequired = true)]
        public decimal DiscountAmount { get; set; }

        /// <summary>数量</summary>		
		[Field(true, Description = "数量", IsRequired = true)]
        public decimal Quantity { get; set; }

        /// <summary>场景编号</summary>		
		[Field(true, Description = "场景编号")]
        public string SaleSceneId { get; set; }
    }
}
