/*
 * Describes one goods line of a sorting document as a ComradeSoft.SqlClient row keyed by
 * SortingGoodsID, with FieldAttribute(true, ...) properties as columns. SortingID links the line
 * to the ErpSorting header, and Details links it to its colour, size and spec quantities.
 * UnitPrice, Price, Quantity and Discount are required decimals that start at 0 when unset. The
 * settlement pair JUnitPrice and JDiscount, and the OrderID reference, are optional and stay null
 * unless filled.
 */
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 分货单货品明细
    /// </summary>
    [PKAttribute("SortingGoodsID")]
    public class ErpSortingGoods
    {
        /// <summary>
        /// 货品表编号[PK]
        /// </summary>
        [FieldAttribute(true, Description = "货品表编号", IsRequired = true)]
        public string SortingGoodsID { get; set; }
        /// <summary>
        /// 指令单号[FK:ERP_Sorting.[OrderID]]
        /// </summary>
        [FieldAttribute(true, Description = "指令单号", IsRequired = true)]
        public string SortingID { get; set; }
        /// <summary>
        /// 货品编号[FK:CRM_Goods.[GoodsId]]
        /// </summary>
        [FieldAttribute(true, Description = "货品编号", IsRequired = true)]
        public long GoodsId { get; set; }
        /// <summary>
        /// 零售价[FK:CRM_GoodsContactPrice.[SalePrice]]
        /// </summary>
        [FieldAttribute(true, Description = "零售价", IsRequired = true)]
        public decimal UnitPrice { get; set; }
        /// <summary>
        /// 价格[FK:CRM_GoodsContactPrice.[Price]]
        /// </summary>
        [FieldAttribute(true, Description = "价格", IsRequired = true)]
        public decimal Price { get; set; }
        /// <summary>
        /// 数量[DF:0]
        /// </summary>
        [FieldAttribute(true, Description = "数量", IsRequired = true)]
        public decimal Quantity { get; set; }
        /// <summary>
        /// 折扣[DF:0]
        /// </summary>
        [FieldAttribute(true, Description = "折扣", IsRequired = true)]
        public decimal Discount { get; set; }
        /// <summary>
        /// 备注说明
        /// </summary>
        [FieldAttribute(true, Description = "备注说明")]
        public string Remark { get; set; }
        /// <summary>
        /// 订单编号[FK:WDT_Trade.[TradeID]]
        /// </summary>
        [FieldAttribute(true, Description = "订单编号")]
        public string OrderID { get; set; }
        /// <summary>
        /// 结算基准价
        /// </summary>
        [FieldAttribute(true, Description = "结算基准价")]
        public decimal? JUnitPrice { get; set; }
        /// <summary>
        /// 结算基准折扣
        /// </summary>
        [FieldAttribute(true, Description = "结算基准折扣")]
        public decimal? JDiscount { get; set; }
        /// <summary>
        /// Not marked with FieldAttribute, so it is not declared as a column. It holds the
        /// ErpSortingGoodsDetail rows linked through SortingGoodsID and is null until a caller
        /// assigns a list.
        /// </summary>
        public List<ErpSortingGoodsDetail> Details { get; set; }
    }
}
