/*
 * Describes a price bill type with a BillCode and BillName per BranchId, keyed by the identity
 * column BillId for the ComradeSoft.SqlClient mapping. ViewOrder and IsDefault are nullable and
 * optional here, unlike the required int ViewOrder in the goods category and size classes.
 */
using System;
using ComradeSoft.SqlClient;
namespace ECApi.Base.SqlEntity
{
    [PK("BillId", true)]

    public class ErpBasePriceBillType
    {
        [Field(true, IsIdentity = true, Description = "单据类型ID", IsRequired = true)]
        public long BillId { get; set; }
        [Field(true, Description = "单据编码", IsRequired = true)]
        public String BillCode { get; set; }
        [Field(true, Description = "单据名称", IsRequired = true)]
        public String BillName { get; set; }
        [Field(true, Description = "是否启用", IsRequired = true)]
        public bool IsEnable { get; set; }
        [Field(true, Description = "机构ID", IsRequired = true)]
        public long BranchId { get; set; }
        [Field(true, Description = "创建时间", IsRequired = true)]
        public DateTime CreateTime { get; set; }
        [Field(true, Description = "创建人编号", IsRequired = true)]
        public long CreateUserId { get; set; }
        [Field(true, Description = "创建人", IsRequired = true)]
        public String CreateUserName { get; set; }
        [Field(true, Description = "更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }
        [Field(true, Description = "更新人编号", IsRequired = true)]
        public long UpdateUserId { get; set; }
        [Field(true, Description = "更新人", IsRequired = true)]
        public String UpdateUserName { get; set; }
        [Field(true, Description = "版本", IsRequired = true)]
        public byte[] Version { get; set; }
        /// <summary>
        /// ViewOrder is a Nullable&lt;int&gt;, so null means no order was given, and any sorting
        /// code has to decide where the null values fall.
        /// </summary>
        [Field(true, Description = "显示排序")]
        public Nullable<int> ViewOrder { get; set; }
        /// <summary>
        /// IsDefault has three states (null, false and true), and it is stored per row; this class
        /// does nothing to limit how many bill types are marked default.
        /// </summary>
        [Field(true, Description = "是否默认")]
        public Nullable<bool> IsDefault { get; set; }
    }
}
