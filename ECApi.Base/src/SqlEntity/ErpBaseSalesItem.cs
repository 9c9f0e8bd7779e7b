/*
 * Describes a sales item that can sit under another item through ParentId and Level. It has a
 * code, a name, three image strings, an optional Amount and an optional SalesItemPlanID. It is
 * keyed by the identity column SalesItemId for the ComradeSoft.SqlClient mapping. The goods list
 * holds ErpBaseSalesItemGoods objects in memory and is the only property without a Field
 * attribute.
 */
using System;
using System.Collections.Generic;
using ComradeSoft.SqlClient;
namespace ECApi.Base.SqlEntity
{
    [PK("SalesItemId", true)]
    public class ErpBaseSalesItem
    {
        [Field(true, IsIdentity = true, Description = "销售项目编号", IsRequired = true)]
        public long SalesItemId { get; set; }
        /// <summary>
        /// ParentId is a required non-nullable long, unlike the long? ParentId of the goods
        /// category. A new instance therefore reads 0, and there is no null to mark a missing
        /// parent.
        /// </summary>
        [Field(true, Description = "父项目编号", IsRequired = true)]
        public long ParentId { get; set; }
        [Field(true, Description = "项目编号", IsRequired = true)]
        public String SalesItemCode { get; set; }
        [Field(true, Description = "项目名称", IsRequired = true)]
        public String SalesItemName { get; set; }
        [Field(true, Description = "备注")]
        public String Remark { get; set; }
        [Field(true, Description = "机构编号", IsRequired = true)]
        public long BranchId { get; set; }
        [Field(true, Description = "创建时间", IsRequired = true)]
        public DateTime CreateTime { get; set; }
        [Field(true, Description = "创建人编号", IsRequired = true)]
        public long CreateUserId { get; set; }
        [Field(true, Description = "创建人名称", IsRequired = true)]
        public String CreateUserName { get; set; }
        [Field(true, Description = "更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }
        [Field(true, Description = "更新人编号", IsRequired = true)]
        public long UpdateUserId { get; set; }
        [Field(true, Description = "更新人", IsRequired = true)]
        public String UpdateUserName { get; set; }
        [Field(true, Description = "版本", IsRequired = true)]
        public byte[] Version { get; set; }
        [Field(true, Description = "层级")]
        public Nullable<int> Level { get; set; }
        [Field(true, Description = "项目介绍图")]
        public string ItemDescriptionImg { get; set; }
        [Field(true, Description = "顶部图")]
        public string TopImg { get; set; }
        [Field(true, Description = "列表图")]
        public string ListImg { get; set; }
        /// <summary>
        /// Amount is a decimal?, so an item without an amount reads null rather than 0.
        /// </summary>
        [Field(true, Description = "金额")]
        public decimal? Amount { get; set; }
        [Field(true, Description = "销售政策")]
        public string SalesItemPlanID { get; set; }

        /// <summary>
        /// The goods list starts as null, not as an empty list, so callers must create it before
        /// adding rows and must check for null before iterating.
        /// </summary>
        public List<ErpBaseSalesItemGoods> goods { get; set; }
    }

}
