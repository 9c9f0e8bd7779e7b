/*
 * Maps one goods-cost row: a branch, a goods item and an optional supplier, with a set of cost and
 * markup amounts plus creation and update audit columns. Each property carries a Field attribute
 * from ComradeSoft.SqlClient whose Description holds its Chinese label. The class-level PK
 * attribute names GoodsCostId, which is also the only property flagged IsIdentity.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    [PK("GoodsCostId", true)]
    public class ErpGoodsCost
    {
        [Field(true, IsRequired = true, Description = "成本编号", IsIdentity = true)]
        public Int64 GoodsCostId { get; set; }

        [Field(true, IsRequired = true, Description = "机构编号")]
        public Int64 BranchId { get; set; }

        /// <summary>
        /// Held as a string, although the branch and goods keys beside it are Int64. It is the only
        /// identifier in this class not marked IsRequired.
        /// </summary>
        [Field(true, Description = "供应商编号")]
        public String SupplyId { get; set; }

        [Field(true, IsRequired = true, Description = "货品编号")]
        public Int64 GoodsId { get; set; }

        /// <summary>
        /// The cost and markup amounts from here through RetailCost are stored as independent
        /// columns. Nothing in this class derives one from another, so any relation among them is
        /// set by the code that fills the row.
        /// </summary>
        [Field(true, IsRequired = true, Description = "加工成本")]
        public Decimal ProcessingCost { get; set; }

        [Field(true, IsRequired = true, Description = "主料成本")]
        public Decimal MainCost { get; set; }

        [Field(true, IsRequired = true, Description = "辅料成本")]
        public Decimal AccessoriesCost { get; set; }

        [Field(true, IsRequired = true, Description = "生产成本")]
        public Decimal ProductionCost { get; set; }

        [Field(true, IsRequired = true, Description = "出货加成")]
        public Decimal DeliveryAddition { get; set; }

        [Field(true, IsRequired = true, Description = "出货成本")]
        public Decimal DeliveryCost { get; set; }

        [Field(true, IsRequired = true, Description = "零售加成")]
        public Decimal RetailAddition { get; set; }

        [Field(true, IsRequired = true, Description = "零售成本")]
        public Decimal RetailCost { get; set; }

        [Field(true, IsRequired = true, Description = "创建时间")]
        public DateTime CreateTime { get; set; }

        [Field(true, IsRequired = true, Description = "创建人编号")]
        public Int64 CreateUserId { get; set; }

        [Field(true, IsRequired = true, Description = "创建人名称")]
        public String CreateUserName { get; set; }

        [Field(true, IsRequired = true, Description = "更新时间")]
        public DateTime UpdateTime { get; set; }

        [Field(true, IsRequired = true, Description = "更新人编号")]
        public Int64 UpdateUserId { get; set; }

        [Field(true, IsRequired = true, Description = "更新人")]
        public String UpdateUserName { get; set; }

        /// <summary>
        /// The only nullable amount in this class, a Decimal? without IsRequired, so a row may
        /// carry no material cost. Every other cost column is a required, non-null Decimal.
        /// </summary>
        [Field(true, Description = "物料成本")]
        public Decimal? MaterialCost { get; set; }
    }
}
