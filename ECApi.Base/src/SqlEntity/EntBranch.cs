/*
 * Describes one organisational branch, keyed by the identity BranchId, with the nullable ParentId
 * naming a higher branch so that branches can form a tree. A null ParentId means no parent is
 * recorded. Level and OrderFlag are required ints that the class never derives from ParentId, so
 * whoever writes them must keep them consistent with it. Unlike ECTrade and ECReturn, every audit
 * field here (creation and update time, user id and name) is required and non-nullable. ECTrade
 * and EntCodingRule both hold a BranchId of the same long type.
 */
using System;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// BranchId is an identity key, and the PK attribute passes true with it, as in the other
    /// identity-keyed entities. A new instance holds 0 there until a value is assigned. BranchNo
    /// below is a separate optional string despite sharing BranchId's description, and Visiable, a
    /// required bool, reads false on a fresh object.
    /// </summary>
    [PK("BranchId", true)]
    public class EntBranch
    {
        /// <summary>机构编号</summary>		
		[Field(true, IsIdentity = true, Description = "机构编号", IsRequired = true)]
        public long BranchId { get; set; }

        /// <summary>上级机构编号</summary>		
		[Field(true, Description = "上级机构编号")]
        public long? ParentId { get; set; }

        /// <summary>机构编号</summary>		
		[Field(true, Description = "机构编号")]
        public string BranchNo { get; set; }

        /// <summary>机构名称</summary>		
		[Field(true, Description = "机构名称", IsRequired = true)]
        public string BranchName { get; set; }

        /// <summary>机构代码</summary>		
		[Field(true, Description = "机构代码", IsRequired = true)]
        public string BranchCode { get; set; }

        /// <summary>法人</summary>		
		[Field(true, Description = "法人")]
        public string LegalPerson { get; set; }

        /// <summary>排序</summary>		
		[Field(true, Description = "排序", IsRequired = true)]
        public int OrderFlag { get; set; }

        /// <summary>层级</summary>		
		[Field(true, Description = "层级", IsRequired = true)]
        public int Level { get; set; }

        /// <summary>固定电话</summary>		
		[Field(true, Description = "固定电话")]
        public string Tel { get; set; }

        /// <summary>传真号码</summary>		
		[Field(true, Description = "传真号码")]
        public string Fax { get; set; }

        /// <summary>票据抬头</summary>		
		[Field(true, Description = "票据抬头")]
        public string Heard { get; set; }

        /// <summary>地址</summary>		
		[Field(true, Description = "地址")]
        public string Address { get; set; }

        /// <summary>网站地址</summary>		
		[Field(true, Description = "网站地址")]
        public string Website { get; set; }

        /// <summary>是否启用</summary>		
		[Field(true, Description = "是否启用", IsRequired = true)]
        public bool Visiable { get; set; }

        /// <summary>创建时间</summary>		
		[Field(true, Description = "创建时间", IsRequired = true)]
        public DateTime CreateTime { get; set; }

        /// <summary>创建人编号</summary>		
		[Field(true, Description = "创建人编号", IsRequired = true)]
        public long CreateUserId { get; set; }

        /// <summary>创建人</summary>		
		[Field(true, Description = "创建人", IsRequired = true)]
        public string CreateUserName { get; set; }

        /// <summary>更新时间</summary>		
		[Field(true, Description = "更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }

        /// <summary>更新人编号</summary>		
		[Field(true, Description = "更新人编号", IsRequired = true)]
        public long UpdateUserId { get; set; }

        /// <summary>更新人</summary>		
		[Field(true, Description = "更新人", IsRequired = true)]
        public string UpdateUserName { get; set; }

        /// <summary>版本</summary>		
		[Field(true, Description = "版本", IsRequired = true)]
        public byte[] Version { get; set; }

        /// <summary>总部机构</summary>		
		[Field(true, Description = "总部机构")]
        public bool? IsHQ { get; set; }
    }
}
