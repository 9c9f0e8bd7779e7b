using System;
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 库存调整单
    /// </summary>
    [PKAttribute("StockAdjustID")]
    public class ErpStockAdjust
    {
        /// <summary>
        /// 调整单号[PK]
        /// </summary>
        [FieldAttribute(true, Description = "调整单号", IsRequired = true)]
        public string StockAdjustID { get; set; }
        /// <summary>
        /// 仓库编号[FK:CRM_Warehouse.[WarehouseID]]
        /// </summary>
        [FieldAttribute(true, Description = "仓库编号", IsRequired = true)]
        public string WarehouseId { get; set; }
        /// <summary>
        /// 调整日期
        /// </summary>
        [FieldAttribute(true, Description = "调整日期", IsRequired = true)]
        public DateTime AdjustDate { get; set; }
        /// <summary>
        /// 手工单号
        /// </summary>
        [FieldAttribute(true, Description = "手工单号")]
        public string ManualNo { get; set; }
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
        /// 库存调整单属性Id[FK:ERP_StockAdjustAttributes.[StockAdjustAttributesID]]
        /// </summary>
        [FieldAttribute(true, Description = "库存调整单属性Id")]
        public long? StockAdjustAttributesId { get; set; }
        /// <summary>
        /// 单据来源
        /// </summary>
        [FieldAttribute(true, Description = "单据来源", IsRequired = true)]
        public string BillSource { get; set; }
        /// <summary>
        /// 库存调整单货品
        /// </summary>
        public List<ErpStockAdjustGoods> Goodss { get; set; }
    }
}
