/*
 * Describes one goods line of a return document as a ComradeSoft.SqlClient row. PKAttribute names
 * ReturnGoodsID as the key, and each property marked FieldAttribute(true, ...) is declared as a
 * column. ReturnID ties the line to its ErpReturn header, whose Goodss list holds these lines.
 * GoodsDetails carries the breakdown of the line by colour, size and spec. UnitPrice, Price,
 * Discount and Quantity are plain decimals, so a line built in code starts them at 0. CostPrice is
 * nullable and stays null unless set.
 */
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 退货单货品
    /// </summary>
    [PKAttribute("ReturnGoodsID")]
    public class ErpReturnGoods
    {
        /// <summary>
        /// 货品表编号[PK]
        /// </summary>
        [FieldAttribute(true, Description = "货品表编号", IsRequired = true)]
        public string ReturnGoodsID { get; set; }
        /// <summary>
        /// 收货单号[PK] [FK:ERP_StockAdjust.[StockAdjustID]]
        /// </summary>
        [FieldAttribute(true, Description = "收货单号", IsRequired = true)]
        public string ReturnID { get; set; }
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
        /// 价格
        /// </summary>
        [FieldAttribute(true, IsRequired = true)]
        public decimal Price { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        [FieldAttribute(true, IsRequired = true)]
        public decimal Discount { get; set; }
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
        /// 渠道退货通知[FK:WDT_Return.[ReturnId]]
        /// </summary>
        [FieldAttribute(true)]
        public string ReturnNoticeID { get; set; }
        /// <summary>
        /// 渠道退货通知[FK:WDT_Return.[ReturnId]]
        /// </summary>
        [FieldAttribute(true, Description = "渠道退货通知")]
        public string InstructionId{get;set;}
        /// <summary>
        /// 成本价
        /// </summary>
        [FieldAttribute(true)]
        public decimal? CostPrice { get; set; }
        /// <summary>
        /// Has no FieldAttribute, so it is not declared as a column. It holds the
        /// ErpReturnGoodsDetail rows whose ReturnGoodsID matches this line's. Nothing in this class
        /// creates the list, so it is null until a caller assigns one.
        /// </summary>
        public List<ErpReturnGoodsDetail> GoodsDetails { get; set; }
    }
}
