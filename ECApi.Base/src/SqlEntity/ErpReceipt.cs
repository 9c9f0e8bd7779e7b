using System;
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    ///<summary>
    ///入库单表
    ///</summary>
    [PK("ReceiptId")]
    public class ErpReceipt
    {
        #region Porperty

        /// <summary>
        ///入库单号
        /// </summary>
        [Field(true,IsRequired = true, Description = "入库单号")]
        public  string ReceiptId { get; set; }

        /// <summary>
        ///仓库编号
        /// </summary>
        [Field(true,IsRequired = true, Description = "仓库编号")]
        public  string WarehouseId { get; set; }

        /// <summary>
        ///入库日期
        /// </summary>
        [Field(true,IsRequired = true, Description = "入库日期")]
        public  DateTime ReceiptDate { get; set; }

        /// <summary>
        ///手工单号
        /// </summary>
        [Field(true, Description = "手工单号")]
        public  string ManualNo { get; set; }

        /// <summary>
        ///单据类型
        /// </summary>
        [Field(true,IsRequired = true, Description = "单据类型")]
        public  int Type { get; set; }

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
        ///供应商
        /// </summary>
        [Field(true, Description = "供应商")]
        public  string SupplyId { get; set; }

        /// <summary>
        ///出货单号
        /// </summary>
        [Field(true, Description = "出货单号")]
        public  string DeliveryId { get; set; }

        /// <summary>
        ///仓库调出单
        /// </summary>
        [Field(true, Description = "仓库调出单")]
        public  string OutboundId { get; set; }

        /// <summary>
        ///调出仓库编号
        /// </summary>
        [Field(true, Description = "调出仓库编号")]
        public  string FromWarehouseId { get; set; }

        /// <summary>
        ///店铺退货单号
        /// </summary>
        [Field(true, Description = "店铺退货单号")]
        public  string ReturnId { get; set; }

        /// <summary>
        ///店铺编号
        /// </summary>
        [Field(true, Description = "店铺编号")]
        public  string CustomerId { get; set; }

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
        ///是否差异
        /// </summary>
        [Field(true, Description = "是否差异")]
        public  bool? IsDiff { get; set; }

        /// <summary>
        ///价格类型
        /// </summary>
        [Field(true, Description = "价格类型")]
        public  string OrderType { get; set; }

        /// <summary>
        ///单据类型
        /// </summary>
        [Field(true, Description = "单据类型")]
        public  string OrderTypeText { get; set; }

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
        ///抹零金额
        /// </summary>
        [Field(true, Description = "抹零金额")]
        public  decimal? RoundingAmount { get; set; }

        /// <summary>
        ///是否次品
        /// </summary>
        [Field(true, Description = "是否次品")]
        public  bool? IsDefectiveGoods { get; set; }

        /// <summary>
        ///付款日期
        /// </summary>
        [Field(true, Description = "付款日期")]
        public  DateTime? PaymentDate { get; set; }

        /// <summary>
        ///单据类型
        /// </summary>
        [Field(true, Description = "单据类型")]
        public string BillType { get; set; }

        /// <summary>
        ///不生成应收
        /// </summary>
        [Field(true, Description = "不生成应收")]
        public bool? IsNoCreateReceivable { get; set; }

        /// <summary>
        ///单据来源
        /// </summary>
        [Field(true, Description = "单据来源")]
        public string BillSource { get; set; }

        /// <summary>
        ///销售编码
        /// </summary>
        [Field(true, Description = "销售编码")]
        public  long SalesItemId { get; set; }

        /// <summary>
        /// Unlike Goods on the purchase and return headers, this list is marked with Field. That
        /// means it counts among the mapped members just like the scalar columns, even though it is
        /// a collection and not a single value. How the mapper treats a List member is not settled
        /// by anything in this class. Before relying on it, check that saving a receipt does not
        /// try to write this as a column. The property is also named Goodss, so any code that looks
        /// it up by name must use that exact spelling. Type and BranchType are required ints and
        /// default to zero when unset. SalesItemId is a plain long, so it is never null either and
        /// reads zero when the database gives no value. Optional values such as RoundingAmount,
        /// IsDiff and PaymentDate are nullable, so null means not given.
        /// </summary>
        [Field(true)]
        public  List<ErpReceiptGoods> Goodss { get; set; }
        #endregion
    }
}
