/*
 * Describes one size within a size group. SizeClass names the group, ClassName optionally gives
 * its label, Size holds the value and ViewOrder sets its position. It is keyed by the identity
 * column SizeId for the ComradeSoft.SqlClient mapping. IsEnable and IsSystemDefault are required
 * flags, and SizeCode is an optional code.
 */
using System;
using ComradeSoft.SqlClient;
namespace ECApi.Base.SqlEntity
{
    [PK("SizeId", true)]

    public class ErpBaseGoodsSize
    {
        /// <summary>
        /// SizeId is the long identity key; the optional textual code is held separately in
        /// SizeCode.
        /// </summary>
        [Field(true, IsIdentity = true, Description = "尺码代码", IsRequired = true)]
        public long SizeId { get; set; }
        [Field(true, Description = "尺码组", IsRequired = true)]
        public String SizeClass { get; set; }
        [Field(true, Description = "尺码组名称")]
        public string ClassName { get; set; }
        [Field(true, Description = "尺码", IsRequired = true)]
        public String Size { get; set; }
        /// <summary>
        /// ViewOrder is a non-nullable int, so every size that was never given an order reads 0 and
        /// ties with the others.
        /// </summary>
        [Field(true, Description = "排序", IsRequired = true)]
        public int ViewOrder { get; set; }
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
        [Field(true, Description = "尺码编码")]
        public string SizeCode { get; set; }
        [Field(true, Description = "是否系统默认", IsRequired = true)]
        public bool IsSystemDefault { get; set; }
    }
}
