/*
 * Describes a delivery document's goods rows and the per-color, per-size, per-spec quantity rows
 * beneath them as two mapped record classes. Each class names its key property in a PK attribute,
 * and each stored property carries a Field attribute with a Description and, for mandatory
 * columns, IsRequired. The shared DeliveryGoodsID string links the two: a goods row holds its
 * detail rows in GoodsDetails, and each detail row repeats the parent's DeliveryGoodsID.
 * GoodsDetails is the only property here without a Field attribute.
 */
using ComradeSoft.SqlClient;
using System.Collections.Generic;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 出货单货品
    /// </summary>
    [PK("DeliveryGoodsID")]
    public class ErpDeliveryGoods
    {
        /// <summary>
        /// This is the key named in the PK attribute above, and detail rows point back to a goods
        /// row through this same value.
        /// </summary>
        [Field(true, Description = "货品表编号", IsRequired = true)]
        public string DeliveryGoodsID { get; set; }
        [Field(true, Description = "出货单号", IsRequired = true)]
        public string DeliveryID { get; set; }
        /// <summary>
        /// GoodsId is a long number, unlike the string DeliveryID.
        /// </summary>
        [Field(true, Description = "货品编号", IsRequired = true)]
        public long GoodsId { get; set; }
        [Field(true, Description = "零售价", IsRequired = true)]
        public decimal UnitPrice { get; set; }
        [Field(true, Description = "价格", IsRequired = true)]
        public decimal Price { get; set; }
        [Field(true, Description = "数量", IsRequired = true)]
        public decimal Quantity { get; set; }
        [Field(true, Description = "折扣", IsRequired = true)]
        public decimal Discount { get; set; }
        [Field(true, Description = "备注说明")]
        public string Remark { get; set; }
        [Field(true, Description = "订单编号")]
        public string OrderID { get; set; }
        [Field(true, Description = "指令单号")]
        public string SortingID { get; set; }
        [Field(true, Description = "价格类型")]
        public string OrderType { get; set; }

        [Field(true, Description = "单据类型")]
        public string OrderTypeText { get; set; }

        /// <summary>
        /// CostPrice is the only Field in this class with no Description.
        /// </summary>
        [Field(true)]
        public decimal? CostPrice { get; set; }


        /// <summary>
        /// From here down, the settlement and tax amounts are nullable decimals, so an unset value
        /// stays null instead of becoming 0.
        /// </summary>
        [Field(true, Description = "结算基准价")]
        public decimal? JUnitPrice { get; set; }

        [Field(true, Description = "结算基准折扣")]
        public decimal? JDiscount { get; set; }

        [Field(true, Description = "税率")]
        public decimal? TaxRate { get; set; }

        [Field(true, Description = "税费")]
        public decimal? Taxation { get; set; }

        [Field(true, Description = "不含税价")]
        public decimal? NoTaxRatePrice { get; set; }


        /// <summary>
        /// This property is never assigned in this class, so it is null until something fills it.
        /// </summary>
        public List<ErpDeliveryGoodsDetail> GoodsDetails { get; set; }
    }

    /// <summary>
    /// 出货单货品明细
    /// </summary>
    [PK("AutoID", true)]
    public class ErpDeliveryGoodsDetail
    {
        /// <summary>
        /// Marked IsIdentity and named as the class's key in its PK attribute.
        /// </summary>
        [Field(true, IsIdentity = true, Description = "自编号", IsRequired = true)]
        public long AutoID { get; set; }
        [Field(true, Description = "货品表编号", IsRequired = true)]
        public string DeliveryGoodsID { get; set; }
        /// <summary>
        /// Color, size and spec ids are all required longs, and Quantity counts the goods for that
        /// one combination.
        /// </summary>
        [Field(true, Description = "颜色编号", IsRequired = true)]
        public long ColorId { get; set; }
        [Field(true, Description = "尺码编号", IsRequired = true)]
        public long SizeId { get; set; }
        [Field(true, Description = "规格编号", IsRequired = true)]
        public long SpecId { get; set; }
        [Field(true, Description = "数量", IsRequired = true)]
        public decimal Quantity { get; set; }
    }
}
