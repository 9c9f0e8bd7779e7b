/*
 * Describes a goods specification by SpecName within a BranchId, keyed by the identity column
 * SpecId for the ComradeSoft.SqlClient mapping. Every property carries IsRequired, so unlike the
 * color and size entities it has no optional column.
 */
using System;
using ComradeSoft.SqlClient;
namespace ECApi.Base.SqlEntity
{
    [PK("SpecId", true)]

    public class ErpBaseGoodsSpec
    {
        [Field(true, IsIdentity = true, Description = "规格编号", IsRequired = true)]
        public long SpecId { get; set; }
        [Field(true, Description = "规格名称", IsRequired = true)]
        public String SpecName { get; set; }
        [Field(true, Description = "是否启用", IsRequired = true)]
        public bool IsEnable { get; set; }
        [Field(true, Description = "机构编号", IsRequired = true)]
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
        /// IsEnable and IsSystemDefault are both non-nullable, so both read false on a new instance
        /// until they are assigned.
        /// </summary>
        [Field(true, Description = "是否系统默认", IsRequired = true)]
        public bool IsSystemDefault { get; set; }
    }
}
