/*
 * Describes a permission category (权限分类) for goods within a BranchId, keyed by the identity column
 * RoleCategoryId for the ComradeSoft.SqlClient mapping. Besides the audit columns and Version, it
 * holds the required RoleCategory label and two optional strings, AccountId and RoleCode.
 */
using System;
using ComradeSoft.SqlClient;
namespace ECApi.Base.SqlEntity
{
    [PK("RoleCategoryId", true)]
    public class ErpBaseGoodsRoleCategory
    {
        [Field(true, IsIdentity = true, Description = "权限分类编号", IsRequired = true)]
        public long RoleCategoryId { get; set; }
        [Field(true, Description = "权限分类", IsRequired = true)]
        public string RoleCategory { get; set; }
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
        /// AccountId is a string, although the other ids in this class are long values.
        /// </summary>
        [Field(true, Description = "户口编号")]
        public string AccountId { get; set; }
        [Field(true, Description = "权限编码")]
        public string RoleCode { get; set; }
    }

}
