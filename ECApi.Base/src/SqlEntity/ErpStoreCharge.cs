using System;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 费用单
    /// </summary>
    [PKAttribute("StoreChargeID")]
    public class ErpStoreCharge
    {
        /// <summary>
        /// 费用单号[PK]
        /// </summary>
        [FieldAttribute(true, Description = "费用单号", IsRequired = true)]
        public string StoreChargeID { get; set; }
        /// <summary>
        /// 费用日期
        /// </summary>
        [FieldAttribute(true, Description = "费用日期", IsRequired = true)]
        public DateTime StoreChargeDate { get; set; }
        /// <summary>
        /// 手工单号
        /// </summary>
        [FieldAttribute(true, Description = "手工单号")]
        public string ManualNo { get; set; }
        /// <summary>
        /// 店铺编号[FK:CRM_Customer.[CustomerId]]
        /// </summary>
        [FieldAttribute(true, Description = "店铺编号", IsRequired = true)]
        public string CustomerID { get; set; }
        /// <summary>
        /// 费用类型[FK:SYS_DIC.[DicID]]
        /// </summary>
        [FieldAttribute(true, Description = "费用类型", IsRequired = true)]
        public string ChargeType { get; set; }
        /// <summary>
        /// 应收金额
        /// </summary>
        [FieldAttribute(true, Description = "应收金额", IsRequired = true)]
        public decimal Amount { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [FieldAttribute(true, Description = "备注")]
        public string Remark { get; set; }
        /// <summary>
        /// 机构ID[FK:SYS_TreeNode.[NodeID]]
        /// </summary>
        [FieldAttribute(true, Description = "机构ID", IsRequired = true)]
        public long BranchId { get; set; }
        /// <summary>
        /// 流程编码[FK:SYS_Coding.[CodingCode]]
        /// </summary>
        [FieldAttribute(true, Description = "流程编码")]
        public string CodingCode { get; set; }
        /// <summary>
        /// 流程名称
        /// </summary>
        [FieldAttribute(true, Description = "流程名称")]
        public string CodingCodeText { get; set; }
        /// <summary>
        /// 工作流编号[FK:SYS_WorkflowInstance.[InstanceId]]
        /// </summary>
        [FieldAttribute(true, Description = "工作流编号")]
        public long? WorkflowId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [FieldAttribute(true, Description = "创建时间", IsRequired = true)]
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 创建人编号[FK:CRM_Employee.[EmployeeId]]
        /// </summary>
        [FieldAttribute(true, Description = "创建人编号", IsRequired = true)]
        public long CreateUserId { get; set; }
        /// <summary>
        /// 创建人[FK:CRM_Employee.[EmployeeName]]
        /// </summary>
        [FieldAttribute(true, Description = "创建人", IsRequired = true)]
        public string CreateUserName { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        [FieldAttribute(true, Description = "更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 更新人编号[FK:CRM_Employee.[EmployeeId]]
        /// </summary>
        [FieldAttribute(true, Description = "更新人编号", IsRequired = true)]
        public long UpdateUserId { get; set; }
        /// <summary>
        /// 更新人[FK:CRM_Employee.[EmployeeName]]
        /// </summary>
        [FieldAttribute(true, Description = "更新人", IsRequired = true)]
        public string UpdateUserName { get; set; }
        /// <summary>
        /// 时间戳
        /// </summary>
        [FieldAttribute(true, Description = "时间戳", IsRequired = true)]
        public Byte[] Version { get; set; }
        /// <summary>
        /// 付款方式编号[FK:SYS_DIC.[DicID]]
        /// </summary>
        [FieldAttribute(true, Description = "付款方式编号")]
        public string PaymentID { get; set; }
        /// <summary>
        /// 付款方式[FK:SYS_DIC.[DicName]]
        /// </summary>
        [FieldAttribute(true, Description = "付款方式")]
        public string PaymentName { get; set; }
    }
}
