/*
 * Holds one numbering rule for a branch, per its descriptions. It stores a Heard marker string,
 * three bool flags for including year-month-day, year-month or year, a sequence Length, and the
 * current sequence Value. The class only stores these settings and composes no number itself, and
 * nothing here prevents CYMD, CYM and CY from all being true together. CodingCode and WorkflowId
 * share their names with properties on ECReturn. There, WorkflowId is a required long, while here
 * it is an optional long?.
 */
using System;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// CodingRuleId is an identity key, so a new instance holds 0 until it is assigned. Value and
    /// Length are plain numbers and likewise start at 0.
    /// </summary>
    [PK("CodingRuleId", true)]
    public class EntCodingRule
    {
		/// <summary>规则编码</summary>		
		[Field(true, IsIdentity = true, Description = "规则编码", IsRequired = true)]
        public long CodingRuleId { get; set; }

		/// <summary>编码名称</summary>		
		[Field(true, Description = "编码名称", IsRequired = true)]
        public string CodingName { get; set; }

		/// <summary>控制器类</summary>		
		[Field(true, Description = "控制器类", IsRequired = true)]
        public string CodingCode { get; set; }

		/// <summary>所属机构</summary>		
		[Field(true, Description = "所属机构", IsRequired = true)]
        public long BranchId { get; set; }

		/// <summary>关联流程名称</summary>		
		[Field(true, Description = "关联流程名称")]
        public long? WorkflowId { get; set; }

		/// <summary>编码标识</summary>		
		[Field(true, Description = "编码标识", IsRequired = true)]
        public string Heard { get; set; }

		/// <summary>包含年月日</summary>		
		[Field(true, Description = "包含年月日", IsRequired = true)]
        public bool CYMD { get; set; }

		/// <summary>包含年月</summary>		
		[Field(true, Description = "包含年月", IsRequired = true)]
        public bool CYM { get; set; }

		/// <summary>包含年</summary>		
		[Field(true, Description = "包含年", IsRequired = true)]
        public bool CY { get; set; }

		/// <summary>流水号长</summary>		
		[Field(true, Description = "流水号长", IsRequired = true)]
        public int Length { get; set; }

		/// <summary>流水号</summary>		
		[Field(true, Description = "流水号", IsRequired = true)]
        public long Value { get; set; }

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
    }
}
