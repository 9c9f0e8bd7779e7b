/*
 * Maps one receivable-adjustment record: a dated amount booked against a settlement account, keyed
 * by the string AdjustID named in the PK attribute. Alongside the business fields it keeps audit
 * columns (creation and update time, user id and name), a byte-array Version, a print counter and
 * optional workflow and sales-item links. Each column carries a Field attribute whose Description
 * gives its meaning and whose IsRequired marks columns that must be filled.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    [PK("AdjustID")]
    public class ErpFnReceivableAdjust
    {


        [Field(true, Description = "应收调整单号", IsRequired = true)]
        public string AdjustID { get; set; }
        [Field(true, Description = "调整日期", IsRequired = true)]
        public DateTime AdjustDate { get; set; }
        [Field(true, Description = "手工单号")]
        public string ManualNo { get; set; }
        /// <summary>
        /// AccountID is a string, the same type as the AccountId key of ErpFnSettlementAccount.
        /// </summary>
        [Field(true, Description = "结算账号", IsRequired = true)]
        public string AccountID { get; set; }
        [Field(true, Description = "调整原因", IsRequired = true)]
        public string AdjustReason { get; set; }
        /// <summary>
        /// Amount is a non-nullable decimal, so an unset amount reads as 0, not null.
        /// </summary>
        [Field(true, Description = "应收金额", IsRequired = true)]
        public decimal Amount { get; set; }
        [Field(true, Description = "备注")]
        public string Remark { get; set; }
        [Field(true, Description = "机构ID", IsRequired = true)]
        public long BranchId { get; set; }
        [Field(true, Description = "流程编码")]
        public string CodingCode { get; set; }
        [Field(true, Description = "流程名称")]
        public string CodingCodeText { get; set; }
        /// <summary>
        /// WorkflowId and SalesItemId are the only nullable numbers in this class.
        /// </summary>
        [Field(true, Description = "工作流编号")]
        public long? WorkflowId { get; set; }
        [Field(true, Description = "创建时间", IsRequired = true)]
        public DateTime CreateTime { get; set; }
        [Field(true, Description = "创建人编号", IsRequired = true)]
        public long CreateUserId { get; set; }
        [Field(true, Description = "创建人", IsRequired = true)]
        public string CreateUserName { get; set; }
        [Field(true, Description = "更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }
        [Field(true, Description = "更新人编号", IsRequired = true)]
        public long UpdateUserId { get; set; }
        [Field(true, Description = "更新人", IsRequired = true)]
        public string UpdateUserName { get; set; }
        /// <summary>
        /// Version is described as a timestamp but is held as raw bytes, and it is required.
        /// </summary>
        [Field(true, Description = "时间戳", IsRequired = true)]
        public byte[] Version { get; set; }
        [Field(true, Description = "店铺编号")]
        public string CustomerId { get; set; }
        /// <summary>
        /// PrintNum is a plain int, so it starts at 0 on a new object.
        /// </summary>
        [Field(true, Description = "打印次数", IsRequired = true)]
        public int PrintNum { get; set; }
        [Field(true, Description = "销售项目编号")]
        public long? SalesItemId { get; set; }
    }
}
