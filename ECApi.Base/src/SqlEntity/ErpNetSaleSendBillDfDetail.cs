/*
 * Maps one send-bill line that carries its own logistics company, tracking number, postage and
 * weight, besides the goods, price, salesman, scene and refund fields. AutoId is the identity key
 * named by the PK attribute. It declares the same members as ErpNetSaleSendBillYfDetail. Unlike
 * ErpNetSaleSendBillDetail, it has no ChannelPrice, PurchasePrice, ReturnsNumber or Remark.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    [PK("AutoId", true)]
    public class ErpNetSaleSendBillDfDetail
    {
        [Field(true, IsRequired = true, Description = "自编号", IsIdentity = true)]
        public Int64 AutoId { get; set; }

        [Field(true, Description = "发货单号")]
        public String SaleSendBillId { get; set; }

        [Field(true, Description = "物流公司")]
        public String LogisticsID { get; set; }

        [Field(true, Description = "物流单号")]
        public String ExpressNo { get; set; }

        /// <summary>
        /// PostFee and Weight are non-nullable Decimals without IsRequired, so an unset postage or
        /// weight reads 0 on the object rather than null.
        /// </summary>
        [Field(true, Description = "邮费")]
        public Decimal PostFee { get; set; }

        [Field(true, Description = "邮费重量")]
        public Decimal Weight { get; set; }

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

        [Field(true, IsRequired = true, Description = "零售价")]
        public Decimal UnitPrice { get; set; }

        [Field(true, IsRequired = true, Description = "折扣价")]
        public Decimal DiscountPrice { get; set; }

        [Field(true, IsRequired = true, Description = "折扣")]
        public Decimal Discount { get; set; }

        [Field(true, IsRequired = true, Description = "数量")]
        public Decimal Quantity { get; set; }

        [Field(true, Description = "营业员Id")]
        public String SalesmanID { get; set; }

        [Field(true, Description = "场景Id")]
        public String SaleSceneId { get; set; }

        /// <summary>
        /// Described as the write-off price, while UnitPrice above is the field described as the
        /// retail price.
        /// </summary>
        [Field(true, IsRequired = true, Description = "核销价")]
        public Decimal RetailPrice { get; set; }

        [Field(true, Description = "退款状态")]
        public Int32? RefundState { get; set; }

        [Field(true, Description = "退款时间")]
        public DateTime? RefundTime { get; set; }

        /// <summary>
        /// Carries the same "send bill number" description as SaleSendBillId at the top, so each
        /// line holds two separate bill-number strings. This class does not state how the two
        /// relate.
        /// </summary>
        [Field(true, Description = "发货单号")]
        public String SendGoodsBillId { get; set; }
    }
}
