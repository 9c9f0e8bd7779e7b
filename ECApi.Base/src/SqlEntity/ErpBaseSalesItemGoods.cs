/*
 * Describes one link row that pairs a SalesItemId with a GoodsId, with an optional ViewOrder and
 * SalesItemPlanID, keyed by the identity column AutoId for the ComradeSoft.SqlClient mapping.
 * ErpBaseSalesItem holds objects of this type in its goods list.
 */
using System;
using ComradeSoft.SqlClient;
namespace ECApi.Base.SqlEntity
{
    [PK("AutoId", true)]
    public class ErpBaseSalesItemGoods
    {
        [Field(true, IsIdentity = true, Description = "自编号", IsRequired = true)]
        public long AutoId { get; set; }
        [Field(true, Description = "销售项目编号", IsRequired = true)]
        public long SalesItemId { get; set; }
        [Field(true, Description = "货品编号", IsRequired = true)]
        public long GoodsId { get; set; }
        [Field(true, Description = "排序")]
        public Nullable<int> ViewOrder { get; set; }
        [Field(true, Description = "销售政策")]
        public string SalesItemPlanID { get; set; }
    }
}
