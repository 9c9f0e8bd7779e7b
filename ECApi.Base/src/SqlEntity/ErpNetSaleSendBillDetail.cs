/*
 * Maps one line of a send bill: goods, color, size and spec ids with a quantity, several price
 * figures, salesman and scene ids, and refund or return state. AutoId is the identity key named in
 * the PK attribute. SaleSendBillId is optional here; it has the same name and type as the header's
 * key and is what items in the header's Details list carry.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    [PK("AutoId", true)]
    public class ErpNetSaleSendBillDetail
    {
        [Field(true, IsRequired = true, Description = "自编号", IsIdentity = true)]
        public Int64 AutoId { get; set; }

        [Field(true, Description = "发货单号")]
        public String SaleSendBillId { get; set; }

        [Field(true, Description = "状态")]
        public String Status { get; set; }

        [Field(true, IsRequired = true, Description = "货品编号")]
        public Int64 GoodsId { get; set; }

        [Field(true, IsRequired = true, Description = "颜色编号")]
        public Int64 ColorId { get; set; }

        [Field(true, IsRequired = true, Description = "尺码编号")]
        public Int64 SizeId { get; set; }

        [Field(true, IsRequired = true, Description = "规格编号")]
        public Int64 SpecId { get; set; }

        /// <summary>
        /// UnitPrice is the field described as the retail price. RetailPrice below is described as
        /// the write-off price, so go by the descriptions rather than the names.
        /// </summary>
        [Field(true, IsRequired = true, Description = "零售价")]
        public Decimal UnitPrice { get; set; }

        [Field(true, IsRequired = true, Description = "折扣价")]
        public Decimal DiscountPrice { get; set; }

        [Field(true, IsRequired = true, Description = "折扣")]
        public Decimal Discount { get; set; }

        /// <summary>
        /// Quantity is a Decimal, while ReturnsNumber below is an Int32?, so a return count holds
        /// only whole numbers where Quantity may hold fractions.
        /// </summary>
        [Field(true, IsRequired = true, Description = "数量")]
        public Decimal Quantity { get; set; }

        [Field(true, Description = "渠道价")]
        public Decimal? ChannelPrice { get; set; }

        [Field(true, Description = "采购价")]
        public Decimal? PurchasePrice { get; set; }

        /// <summary>
        /// SalesmanID and SaleSceneId carry no Description here.
        /// </summary>
        [Field(true)]
        public String SalesmanID { get; set; }

        [Field(true)]
        public String SaleSceneId { get; set; }

        [Field(true, IsRequired = true, Description = "核销价")]
        public Decimal RetailPrice { get; set; }

        [Field(true, Description = "退款状态")]
        public Int32? RefundState { get; set; }

        [Field(true, Description = "退货数量")]
        public Int32? ReturnsNumber { get; set; }

        [Field(true, Description = "退款时间")]
        public DateTime? RefundTime { get; set; }

        [Field(true, Description = "备注")]
        public String Remark { get; set; }
    }
}
