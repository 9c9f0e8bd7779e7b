/*
 * Describes the header of a sorting document as a ComradeSoft.SqlClient row keyed by SortingID,
 * with each FieldAttribute(true, ...) property declared as a column. It records the warehouse and
 * customer, and a price type kept both as a code (OrderType) and as text (OrderTypeText). It also
 * holds workflow and coding references, creation and update audit fields, and a Version byte
 * array. Status flags and a delivery address complete it; the address is split into region id and
 * name pairs from state down to street. IsCompleted and PrintNum are plain value types, so an
 * object built in code starts them at false and 0. The nullable IsStockUp, IsToPDA and IsSuggest
 * flags start at null instead.
 */
using System;
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 分货单
    /// </summary>
    [PKAttribute("SortingID")]
    public class ErpSorting
    {
        /// <summary>
        /// 指令单号[PK]
        /// </summary>
        [FieldAttribute(true, Description = "指令单号", IsRequired = true)]
        public string SortingID { get; set; }
        /// <summary>
        /// 仓库编号[FK:CRM_Warehouse.[WarehouseID]]
        /// </summary>
        [FieldAttribute(true, Description = "仓库编号", IsRequired = true)]
        public string WarehouseId { get; set; }
        /// <summary>
        /// 单据日期
        /// </summary>
        [FieldAttribute(true, Description = "单据日期", IsRequired = true)]
        public DateTime SortingDate { get; set; }
        /// <summary>
        /// 手工单号
        /// </summary>
        [FieldAttribute(true, Description = "手工单号")]
        public string ManualNo { get; set; }
        /// <summary>
        /// 店铺编号[FK:CRM_Customer.[CustomerId]]
        /// </summary>
        [FieldAttribute(true, Description = "店铺编号", IsRequired = true)]
        public string CustomerId { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [FieldAttribute(true, Description = "备注")]
        public string Remark { get; set; }
        /// <summary>
        /// 价格类型[FK:SYS_DIC.[DicID]]
        /// </summary>
        [FieldAttribute(true, Description = "价格类型", IsRequired = true)]
        public string OrderType { get; set; }
        /// <summary>
        /// 价格类型[FK:SYS_DIC.[DicName]]
        /// </summary>
        [FieldAttribute(true, Description = "价格类型")]
        public string OrderTypeText { get; set; }
        /// <summary>
        /// 是否完成[DF:0]
        /// </summary>
        [FieldAttribute(true, Description = "是否完成", IsRequired = true)]
        public bool IsCompleted { get; set; }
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
        /// 单据类型
        /// </summary>
        [FieldAttribute(true, Description = "单据类型", IsRequired = true)]
        public int Type { get; set; }
        /// <summary>
        /// 单据状态[FK:SYS_DIC.[DicID]]
        /// </summary>
        [FieldAttribute(true, Description = "单据状态")]
        public string BillStatus { get; set; }
        /// <summary>
        /// 打印次数[DF:0]
        /// </summary>
        [FieldAttribute(true, Description = "打印次数", IsRequired = true)]
        public int PrintNum { get; set; }
        /// <summary>
        /// 是否可备[DF:0]
        /// </summary>
        [FieldAttribute(true, Description = "是否可备")]
        public bool? IsStockUp { get; set; }
        /// <summary>
        /// 地址编号
        /// </summary>
        [FieldAttribute(true, Description = "地址编号")]
        public long? AddressId { get; set; }
        /// <summary>
        /// 发货日期
        /// </summary>
        [FieldAttribute(true, Description = "发货日期")]
        public DateTime? DeliveryDate { get; set; }
        /// <summary>
        /// 是否已转PDA
        /// </summary>
        [FieldAttribute(true, Description = "是否已转PDA")]
        public bool? IsToPDA { get; set; }
        /// <summary>
        /// 是否上下架
        /// </summary>
        [FieldAttribute(true, Description = "是否上下架")]
        public bool? IsSuggest { get; set; }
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
        /// 市[FK:DIC_Regions.[RegionID]]
        /// </summary>
        [FieldAttribute(true, Description = "市")]
        public long? CityId { get; set; }
        /// <summary>
        /// 市[FK:DIC_Regions.[RegionName]]
        /// </summary>
        [FieldAttribute(true, Description = "市")]
        public string City { get; set; }
        /// <summary>
        /// 区[FK:DIC_Regions.[RegionID]]
        /// </summary>
        [FieldAttribute(true, Description = "区")]
        public long? DistrictId { get; set; }
        /// <summary>
        /// 区[FK:DIC_Regions.[RegionName]]
        /// </summary>
        [FieldAttribute(true, Description = "区")]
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
        /// Holds the ErpSortingGoods lines of this document, each tied back by SortingID. Each line
        /// carries its own Details list of colour, size and spec quantities, so one sorting forms a
        /// three-level tree. The property has no FieldAttribute and so is not declared as a column.
        /// No constructor creates the list, so it is null until assigned. Code that walks several
        /// document types must note that the names differ: the return and stock-adjust headers call
        /// the same kind of list Goodss. Their goods lines also call the child list GoodsDetails
        /// rather than Details.
        /// </summary>
        public List<ErpSortingGoods> Goods { get; set; }
    }
}
