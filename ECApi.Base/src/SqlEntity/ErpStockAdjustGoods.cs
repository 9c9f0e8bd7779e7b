/*
 * Describes one goods line of a stock adjustment as a ComradeSoft.SqlClient row keyed by
 * StockAdjustGoodsID. StockAdjustID links it to the ErpStockAdjust header, whose Goodss list holds
 * it. Unlike return and sorting lines, it has no Price or Discount columns. It has only a required
 * UnitPrice, a Quantity and an optional CostPrice.
 */
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 库存调整单货品
    /// </summary>
    [PKAttribute("StockAdjustGoodsID")]
    public class ErpStockAdjustGoods
    {
        /// <summary>
        ///  [PK]
        /// </summary>
        [FieldAttribute(true, IsRequired = true)]
        public string StockAdjustGoodsID { get; set; }
        /// <summary>
        /// 采购单号[PK] [FK:ERP_StockAdjust.[StockAdjustID]]
        /// </summary>
        [FieldAttribute(true, Description = "采购单号", IsRequired = true)]
        public string StockAdjustID { get; set; }
        /// <summary>
        /// 货品编号[FK:CRM_Goods.[GoodsId]]
        /// </summary>
        [FieldAttribute(true, Description = "货品编号", IsRequired = true)]
        public long GoodsId { get; set; }
        /// <summary>
        /// 零售价[FK:ERP_Purchase.[UnitPrice]]
        /// </summary>
        [FieldAttribute(true, Description = "零售价", IsRequired = true)]
        public decimal UnitPrice { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        [FieldAttribute(true, Description = "数量", IsRequired = true)]
        public decimal Quantity { get; set; }
        /// <summary>
        /// 备注说明
        /// </summary>
        [FieldAttribute(true, Description = "备注说明")]
        public string Remark { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        [FieldAttribute(true, Description = "成本价")]
        public decimal? CostPrice { get; set; }
        /// <summary>
        /// Carries no FieldAttribute, so it is not declared as a column. It holds this line's
        /// ErpStockAdjustGoodsDetail rows by colour, size and spec, and is null until assigned.
        /// </summary>
        public List<ErpStockAdjustGoodsDetail> GoodsDetails { get; set; }
    }
}
