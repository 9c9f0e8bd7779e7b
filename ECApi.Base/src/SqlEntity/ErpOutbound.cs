/*
 * Maps a stock outbound bill that moves goods from WarehouseId to InWarehouseId, with completion
 * state, an optional workflow link, a print count, a source and audit columns. OutboundId is a
 * string key named by the PK attribute; unlike the identity keys of the goods classes, it is not
 * flagged IsIdentity. Goodss holds the bill's goods rows, whose OutboundId property has the same
 * name and type as this key.
 */
using ComradeSoft.SqlClient;
using System;
using System.Collections.Generic;

namespace ECApi.Base.SqlEntity
{
    [PK("OutboundId")]
    public class ErpOutbound
    {
        [Field(true, IsRequired = true, Description = "出库单号")]
        public String OutboundId { get; set; }

        [Field(true, IsRequired = true, Description = "调出仓库编号")]
        public String WarehouseId { get; set; }

        [Field(true, IsRequired = true, Description = "调入仓库编号")]
        public String InWarehouseId { get; set; }

        [Field(true, IsRequired = true, Description = "单据日期")]
        public DateTime OutboundDate { get; set; }

        [Field(true, Description = "手工单号")]
        public String ManualNo { get; set; }

        [Field(true, Description = "备注")]
        public String Remark { get; set; }

        /// <summary>
        /// IsCompleted is required, while CompletedTime below is nullable. Nothing in this class
        /// ties the two together, so a true flag with a null time is possible unless the writer
        /// sets both.
        /// </summary>
        [Field(true, IsRequired = true, Description = "是否完成")]
        public Boolean IsCompleted { get; set; }

        [Field(true, IsRequired = true, Description = "机构编号")]
        public Int64 BranchId { get; set; }

        [Field(true, Description = "流程编码")]
        public String CodingCode { get; set; }

        [Field(true, Description = "流程名称")]
        public String CodingCodeText { get; set; }

        /// <summary>
        /// CodingCode, CodingCodeText and WorkflowId are all optional, so a bill can exist with no
        /// workflow attached.
        /// </summary>
        [Field(true, Description = "工作流编号")]
        public Int64? WorkflowId { get; set; }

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

        [Field(true, IsRequired = true, Description = "版本")]
        public Byte[] Version { get; set; }

        /// <summary>
        /// A required, non-nullable Int32, so a new object starts with a print count of 0.
        /// </summary>
        [Field(true, IsRequired = true, Description = "打印次数")]
        public Int32 PrintNum { get; set; }

        [Field(true, Description = "完成时间")]
        public DateTime? CompletedTime { get; set; }

        [Field(true, Description = "单据来源")]
        public String BillSource { get; set; }

        /// <summary>
        /// The only property in this class without a Field attribute.
        /// </summary>
        public List<ErpOutboundGoods> Goodss { get; set; }
    }
}
