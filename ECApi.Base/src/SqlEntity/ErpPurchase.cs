/*
 * Holds one purchase order header, with PurchaseID named in its PK attribute. Its goods lines are
 * ErpPurchaseGoods objects whose own PurchaseID carries the same order number. Each goods line in
 * turn lists ErpPurchaseGoodsDetail rows tied to it through PurchaseGoodsID, giving a chain of
 * header, goods line and colour/size/spec detail. Required value fields use non-nullable types.
 * Optional ones such as WorkflowId, LogisticsAmount and sfAmount are nullable, so an absent value
 * reads as null instead of zero. The C# type alone does not stop a required string such as
 * SupplyId or CreateUserName from being null. ReceiptWareId (string) and BillType (int) both carry
 * the description 单据类型, so tell them apart by name and type.
 */
using System;
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    ///<summary>
    ///采购单表
    ///</summary>
    [PK("PurchaseID")]
    public class ErpPurchase
    {
        #region Porperty

        /// <summary>
        ///采购单号
        /// </summary>
        [Field(true,IsRequired = true, Description = "采购单号")]
        public  string PurchaseID { get; set; }

        /// <summary>
        ///供应商
        /// </summary>
        [Field(true,IsRequired = true, Description = "供应商")]
        public  string SupplyId { get; set; }

        /// <summary>
        ///采购单日期
        /// </summary>
        [Field(true,IsRequired = true, Description = "采购单日期")]
        public  DateTime PurchaseDate { get; set; }

        /// <summary>
        ///手工单号
        /// </summary>
        [Field(true, Description = "手工单号")]
        public  string ManualNo { get; set; }

        /// <summary>
        ///备注
        /// </summary>
        [Field(true, Description = "备注")]
        public  string Remark { get; set; }

        /// <summary>
        ///是否完成
        /// </summary>
        [Field(true,IsRequired = true, Description = "是否完成")]
        public  bool IsCompleted { get; set; }

        /// <summary>
        ///机构ID
        /// </summary>
        [Field(true,IsRequired = true, Description = "机构ID")]
        public long BranchId { get; set; }

        /// <summary>
        ///流程编码
        /// </summary>
        [Field(true, Description = "流程编码")]
        public string CodingCode { get; set; }

        /// <summary>
        ///流程名称
        /// </summary>
        [Field(true, Description = "流程名称")]
        public string CodingCodeText { get; set; }

        /// <summary>
        ///工作流编号
        /// </summary>
        [Field(true, Description = "工作流编号")]
        public long? WorkflowId { get; set; }

        /// <summary>
        ///创建时间
        /// </summary>
        [Field(true,IsRequired = true, Description = "创建时间")]
        public  DateTime CreateTime { get; set; }

        /// <summary>
        ///创建人编号
        /// </summary>
        [Field(true,IsRequired = true, Description = "创建人编号")]
        public  long CreateUserId { get; set; }

        /// <summary>
        ///创建人
        /// </summary>
        [Field(true,IsRequired = true, Description = "创建人")]
        public  string CreateUserName { get; set; }

        /// <summary>
        ///更新时间
        /// </summary>
        [Field(true,IsRequired = true, Description = "更新时间")]
        public  DateTime UpdateTime { get; set; }

        /// <summary>
        ///更新人编号
        /// </summary>
        [Field(true,IsRequired = true, Description = "更新人编号")]
        public  long UpdateUserId { get; set; }

        /// <summary>
        ///更新人
        /// </summary>
        [Field(true,IsRequired = true, Description = "更新人")]
        public  string UpdateUserName { get; set; }

        /// <summary>
        ///时间戳
        /// </summary>
        [Field(true,IsRequired = true, Description = "时间戳")]
        public  byte[] Version { get; set; }

        /// <summary>
        ///单据类型
        /// </summary>
        [Field(true, Description = "单据类型")]
        public string ReceiptWareId { get; set; }

        /// <summary>
        ///采购币种
        /// </summary>
        [Field(true, Description = "采购币种")]
        public string Currency { get; set; }

        /// <summary>
        ///采购性质
        /// </summary>
        [Field(true, Description = "采购性质")]
        public string NatureName { get; set; }

        /// <summary>
        ///赠品单号
        /// </summary>
        [Field(true, Description = "赠品单号")]
        public string GiftPurchaseId { get; set; }

        /// <summary>
        ///单据类型
        /// </summary>
        [Field(true,IsRequired = true, Description = "单据类型")]
        public  int BillType { get; set; }

        /// <summary>
        ///物流费用
        /// </summary>
        [Field(true, Description = "物流费用")]
        public decimal? LogisticsAmount { get; set; }

        /// <summary>
        ///实付金额
        /// </summary>
        [Field(true, Description = "实付金额")]
        public decimal? sfAmount { get; set; }

        /// <summary>
        /// Goods lines of this order. Unlike every property above it, and unlike Goodss on
        /// ErpReceipt, it has no Field attribute. Nothing in this class creates the list, so it
        /// stays null until assigned, and callers that loop over it must allow for that. Nothing
        /// here checks that each line's PurchaseID equals this order's PurchaseID. Code that builds
        /// or changes an order must keep those numbers in step itself.
        /// </summary>
        public List<ErpPurchaseGoods> Goods { get; set; }
        #endregion
    }
}
