/*
 * Describes one color belonging to a BranchId, with ColorGroup, ColorCode and ColorDesc text,
 * keyed by the identity column ColorId for the ComradeSoft.SqlClient mapping. ColorImg and
 * ColorRemark are the only properties without IsRequired. IsEnable and IsSystemDefault are
 * required booleans.
 */
using System;
using ComradeSoft.SqlClient;
namespace ECApi.Base.SqlEntity
{
    [PK("ColorId", true)]

    public class ErpBaseGoodsColor
    {
        [Field(true, IsIdentity = true, Description = "颜色编号", IsRequired = true)]
        public long ColorId { get; set; }
        [Field(true, Description = "机构编号", IsRequired = true)]
        public long BranchId { get; set; }
        [Field(true, Description = "色系", IsRequired = true)]
        public String ColorGroup { get; set; }
        [Field(true, Description = "颜色代码", IsRequired = true)]
        public String ColorCode { get; set; }
        [Field(true, Description = "颜色描述", IsRequired = true)]
        public String ColorDesc { get; set; }
        /// <summary>
        /// ColorImg is a plain string, and nothing in this class checks what it refers to.
        /// </summary>
        [Field(true, Description = "色卡")]
        public String ColorImg { get; set; }
        [Field(true, Description = "是否启用", IsRequired = true)]
        public bool IsEnable { get; set; }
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
        [Field(true, Description = "颜色备注")]
        public string ColorRemark { get; set; }
        /// <summary>
        /// Like IsEnable, this is a non-nullable bool that defaults to false, so a new color is
        /// neither enabled nor marked system default until someone sets these flags.
        /// </summary>
        [Field(true, Description = "是否系统默认", IsRequired = true)] 
        public bool IsSystemDefault { get; set; }
    }
}
