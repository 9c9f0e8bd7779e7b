/*
 * Maps an online-sale send bill header: the e-commerce trade it came from, the shop and optional
 * member, receiver address fields, logistics and postage figures, the sending location, status and
 * audit columns. Unlike the goods classes, its key SaleSendBillId is a string named in the PK
 * attribute without the second flag, and it is not marked IsIdentity. The Details list holds line
 * rows whose own SaleSendBillId property has the same name and type as this key.
 */
using ComradeSoft.SqlClient;
using System;
using System.Collections.Generic;

namespace ECApi.Base.SqlEntity
{
    [PK("SaleSendBillId")]
    public class ErpNetSaleSendBill
    {
        [Field(true, IsRequired = true, Description = "发货单号")]
        public String SaleSendBillId { get; set; }

        [Field(true, IsRequired = true, Description = "单据日期")]
        public DateTime SaleSendBillDate { get; set; }

        [Field(true, IsRequired = true, Description = "电商单号")]
        public String TradeId { get; set; }

        [Field(true, Description = "会员编号")]
        public String VIPNo { get; set; }

        [Field(true, IsRequired = true, Description = "店铺编号")]
        public String CustomerId { get; set; }

        [Field(true, Description = "发货方式")]
        public String ReceiverWay { get; set; }

        [Field(true, Description = "收货人")]
        public String ReceiverName { get; set; }

        [Field(true, Description = "联系方式")]
        public String ReceiverPhone { get; set; }

        [Field(true, Description = "收货省份")]
        public String ReceiverState { get; set; }

        [Field(true, Description = "收货城市")]
        public String ReceiverCity { get; set; }

        /// <summary>
        /// Its Description reads "receiving street" although the name says district. ReceiverStreet
        /// further down carries the plain "street" description.
        /// </summary>
        [Field(true, Description = "收货街道")]
        public String ReceiverDistrict { get; set; }

        [Field(true, Description = "收货地址")]
        public String Address { get; set; }

        [Field(true, Description = "买家备注")]
        public String BuyerRemark { get; set; }

        [Field(true, Description = "物流公司")]
        public String LogisticsID { get; set; }

        [Field(true, Description = "物流单号")]
        public String ExpressNo { get; set; }

        /// <summary>
        /// PostFee and Weight are required, non-nullable Decimals, so on a new object they read 0
        /// until set, never null.
        /// </summary>
        [Field(true, IsRequired = true, Description = "邮费")]
        public Decimal PostFee { get; set; }

        [Field(true, IsRequired = true, Description = "重量")]
        public Decimal Weight { get; set; }

        /// <summary>
        /// The sending shop, warehouse and supplier are all optional strings. The class does not
        /// require any one of them to be filled.
        /// </summary>
        [Field(true, Description = "发货店铺")]
        public String SendCustomerId { get; set; }

        [Field(true, Description = "发货仓库")]
        public String SendWarehouseId { get; set; }

        [Field(true, Description = "发货供应商")]
        public String SendSupplyId { get; set; }

        [Field(true, Description = "手工单号")]
        public String ManualNo { get; set; }

        [Field(true, Description = "备注")]
        public String Remark { get; set; }

        [Field(true, IsRequired = true, Description = "机构ID")]
        public Int64 BranchId { get; set; }

        /// <summary>
        /// Status is optional free text, and SendTime below is a nullable DateTime, so a bill can
        /// exist without a send time.
        /// </summary>
        [Field(true, Description = "单据状态")]
        public String Status { get; set; }

        [Field(true, Description = "发货时间")]
        public DateTime? SendTime { get; set; }

        [Field(true, IsRequired = true, Description = "创建时间")]
        public DateTime CreateTime { get; set; }

        [Field(true, IsRequired = true, Description = "创建人编号")]
        public Int64 CreateUserId { get; set; }

        [Field(true, IsRequired = true, Description = "创建人")]
        public String CreateUserName { get; set; }

        [Field(true, IsRequired = true, Description = "更新时间")]
        public DateTime UpdateTime { get; set; }

        [Field(true, IsRequired = true, Description = "更新人编号")]
        public Int64 UpdateUserId { get; set; }

        [Field(true, IsRequired = true, Description = "更新人")]
        public String UpdateUserName { get; set; }

        /// <summary>
        /// A required byte array described as a timestamp. It fills the same Version slot that the
        /// goods classes describe as the version.
        /// </summary>
        [Field(true, IsRequired = true, Description = "时间戳")]
        public Byte[] Version { get; set; }

        [Field(true, Description = "街道")]
        public String ReceiverStreet { get; set; }

        [Field(true, Description = "单据来源")]
        public String TradeFrom { get; set; }

        /// <summary>
        /// IsPosPrint and PosPrintTime carry the Field attribute with no Description or IsRequired.
        /// Both are nullable, so a null flag is distinct from false.
        /// </summary>
        [Field(true)]
        public Boolean? IsPosPrint { get; set; }

        [Field(true)]
        public DateTime? PosPrintTime { get; set; }

        /// <summary>
        /// Marked with Field like the scalar columns, although it is a List of line rows. Each
        /// item's SaleSendBillId matches this bill's key in name and type.
        /// </summary>
        [Field(true)]
        public List<ErpNetSaleSendBillDetail> Details { get; set; }
    }
}
