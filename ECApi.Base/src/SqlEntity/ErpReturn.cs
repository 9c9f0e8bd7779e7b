using System;
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 退货单
    /// </summary>
    [PKAttribute("ReturnID")]
    public class ErpReturn
    {
        /// <summary>
        /// 退货单号[PK] [FK:ERP_StockAdjust.[StockAdjustID]]
        /// </summary>
        [FieldAttribute(true, Description = "退货单号", IsRequired = true)]
        public string ReturnID { get; set; }
        /// <summary>
        /// 店铺编号[FK:CRM_Customer.[CustomerId]]
        /// </summary>
        [FieldAttribute(true, Description = "店铺编号", IsRequired = true)]
        public string CustomerId { get; set; }
        /// <summary>
        /// 店铺名称
        /// </summary>
        [FieldAttribute(true, Description = "店铺名称", IsRequired = true)]
        public string CustomerName { get; set; }
        /// <summary>
        /// 单据日期
        /// </summary>
        [FieldAttribute(true, Description = "单据日期", IsRequired = true)]
        public DateTime ReturnDate { get; set; }
        /// <summary>
        /// 手工单号
        /// </summary>
        [FieldAttribute(true, Description = "手工单号")]
        public string ManualNo { get; set; }
        /// <summary>
        /// 退货通知单号[FK:ERP_ReturnNotice.[ReturnID]]
        /// </summary>
        [FieldAttribute(true, Description = "退货通知单号")]
        public string ReturnNoticeID { get; set; }
        /// <summary>
        /// 仓库编号[FK:CRM_Warehouse.[WarehouseID]]
        /// </summary>
        [FieldAttribute(true, Description = "仓库编号")]
        public string WarehouseId { get; set; }
        /// <summary>
        /// 仓库名称
        /// </summary>
        [FieldAttribute(true, Description = "仓库名称")]
        public string WarehouseName { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [FieldAttribute(true, Description = "备注")]
        public string Remark { get; set; }
        /// <summary>
        /// 机构编号[FK:SYS_TreeNode.[BranchId]]
        /// </summary>
        [FieldAttribute(true, Description = "机构编号", IsRequired = true)]
        public long BranchId { get; set; }
        /// <summary>
        /// 流程编号
        /// </summary>
        [FieldAttribute(true, Description = "流程编号")]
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
        /// 创建人名称
        /// </summary>
        [FieldAttribute(true, Description = "创建人名称", IsRequired = true)]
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
        /// 版本
        /// </summary>
        [FieldAttribute(true, Description = "版本", IsRequired = true)]
        public Byte[] Version { get; set; }
        /// <summary>
        /// 是否完成
        /// </summary>
        [FieldAttribute(true, Description = "是否完成")]
        public bool? IsCompleted { get; set; }
        /// <summary>
        /// 是否次品
        /// </summary>
        [FieldAttribute(true, Description = "是否次品")]
        public bool? IsDefectiveGoods { get; set; }
        /// <summary>
        /// 滞销
        /// </summary>
        [FieldAttribute(true, Description = "滞销")]
        public bool? IsUnsalable { get; set; }
        /// <summary>
        /// 是否已转PDA
        /// </summary>
        [FieldAttribute(true, Description = "是否已转PDA")]
        public bool? IsToPDA { get; set; }
        /// <summary>
        /// 打印次数[DF:0]
        /// </summary>
        [FieldAttribute(true, Description = "打印次数", IsRequired = true)]
        public int PrintNum { get; set; }
        /// <summary>
        /// 省[FK:DIC_Regions.[RegionID]]
        /// </summary>
        [FieldAttribute(true, Description = "省")]
        public long? StateId { get; set; }
        /// <summary>
        /// 省[FK:DIC_Regions.[RegionName]]
        /// </summary>
        [FieldAttribute(true, Description = "省")]
        public string State { get; set; }
        /// <summary>
        /// 城市[FK:DIC_Regions.[RegionID]]
        /// </summary>
        [FieldAttribute(true, Description = "城市")]
        public long? CityId { get; set; }
        /// <summary>
        /// 城市[FK:DIC_Regions.[RegionName]]
        /// </summary>
        [FieldAttribute(true, Description = "城市")]
        public string City { get; set; }
        /// <summary>
        /// 区域[FK:DIC_Regions.[RegionID]]
        /// </summary>
        [FieldAttribute(true, Description = "区域")]
        public long? DistrictId { get; set; }
        /// <summary>
        /// 区域[FK:DIC_Regions.[RegionName]]
        /// </summary>
        [FieldAttribute(true, Description = "区域")]
        public string District { get; set; }
        /// <summary>
        /// 街道[FK:DIC_Regions.[RegionID]]
        /// </summary>
        [FieldAttribute(true, Description = "街道")]
        public long? StreetId { get; set; }
        /// <summary>
        /// 街道[FK:DIC_Regions.[RegionName]]
        /// </summary>
        [FieldAttribute(true, Description = "街道")]
        public string Street { get; set; }
        /// <summary>
        /// 详细地址
        /// </summary>
        [FieldAttribute(true, Description = "详细地址")]
        public string Address { get; set; }
        /// <summary>
        /// 联系人[FK:CRM_Contact.[Contact]]
        /// </summary>
        [FieldAttribute(true, Description = "联系人")]
        public string Contact { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        [FieldAttribute(true, Description = "电话")]
        public string Tel { get; set; }
        /// <summary>
        /// 完成时间
        /// </summary>
        [FieldAttribute(true, Description = "完成时间")]
        public DateTime? CompletedTime { get; set; }
        /// <summary>
        /// 单据来源
        /// </summary>
        [FieldAttribute(true, Description = "单据来源")]
        public string BillSource{get;set;}
        /// <summary>
        /// 退货单货品
        /// </summary>
        public List<ErpReturnGoods> Goodss { get; set; }
    }
}
