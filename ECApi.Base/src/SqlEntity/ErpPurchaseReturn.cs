/*
 * Holds one purchase return header, keyed by PurchaseReturnId, with its goods lines in Goods as
 * ErpPurchaseReturnGoods objects that carry the same return number. Unlike ErpPurchase, the
 * warehouse is required here, while the supplier and the originating purchase order are optional
 * strings. The header also records the waiting-receipt and inspection numbers WaitReceiptId and
 * CheckReceiptId, which ErpReceipt carries under the same names. The block of create and update
 * time, user id and user name, plus the byte[] Version, is required, as on the other headers.
 * PrintNum and PaymentDate are nullable, so when no print count or payment date is stored they
 * hold null rather than zero or DateTime.MinValue. BranchType is a required int whose values are
 * not listed here.
 */
using System;
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    ///<summary>
    ///采购退货单表
    ///</summary>
    [PK("PurchaseReturnId")]
    public class ErpPurchaseReturn
    {
        #region Porperty

        /// <summary>
        ///退货单号
        /// </summary>
        [Field(true,IsRequired = true, Description = "退货单号")]
        public  string PurchaseReturnId { get; set; }

        /// <summary>
        ///仓库编号
        /// </summary>
        [Field(true,IsRequired = true, Description = "仓库编号")]
        public  string WarehouseId { get; set; }

        /// <summary>
        ///单据日期
        /// </summary>
        [Field(true,IsRequired = true, Description = "单据日期")]
        public  DateTime PurchaseReturnDate { get; set; }

        /// <summary>
        ///手工单号
        /// </summary>
        [Field(true, Description = "手工单号")]
        public  string ManualNo { get; set; }

        /// <summary>
        ///待收单号
        /// </summary>
        [Field(true, Description = "待收单号")]
        public  string WaitReceiptId { get; set; }

        /// <summary>
        ///验货单号
        /// </summary>
        [Field(true, Description = "验货单号")]
        public  string CheckReceiptId { get; set; }

        /// <summary>
        ///采购单号
        /// </summary>
        [Field(true, Description = "采购单号")]
        public  string PurchaseID { get; set; }

        /// <summary>
        ///供应商编号
        /// </summary>
        [Field(true, Description = "供应商编号")]
        public  string SupplyId { get; set; }

        ///<summary>
        ///备注
        ///</summary>
        [Field(true, Description = "备注")]
        public string Remark { get; set; }

        ///<summary>
        ///机构编号
        ///</summary>
        [Field(true,IsRequired = true, Description = "机构编号")]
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
        ///创建人名称
        /// </summary>
        [Field(true,IsRequired = true, Description = "创建人名称")]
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
        ///版本
        /// </summary>
        [Field(true,IsRequired = true, Description = "版本")]
        public  byte[] Version { get; set; }

        /// <summary>
        ///打印次数
        /// </summary>
        [Field(true, Description = "打印次数")]
        public int? PrintNum { get; set; }

        /// <summary>
        ///机构类型
        /// </summary>
        [Field(true,IsRequired = true, Description = "机构类型")]
        public  int BranchType { get; set; }

        /// <summary>
        ///付款日期
        /// </summary>
        [Field(true, Description = "付款日期")]
        public  DateTime? PaymentDate { get; set; }

        /// <summary>
        ///单据来源
        /// </summary>
        [Field(true, Description = "单据来源")]
        public string BillSource { get; set; }

        /// <summary>
        /// Goods lines of the return. It has no Field attribute and, like the other list
        /// properties, is null until assigned. Each line has its own PurchaseID, separate from the
        /// header's PurchaseID, so a line can cite its own purchase order. Nothing here keeps the
        /// line values and the header value consistent.
        /// </summary>
        public List<ErpPurchaseReturnGoods> Goods { get; set; }
        #endregion
    }
}
