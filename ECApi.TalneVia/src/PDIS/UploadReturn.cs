/*
 * Data contracts for uploading returns. UploadReturnRequest sends a fixed ident and name from
 * CommonAttribute, a timestamp and a list of UploadReturnItem. Each item pairs one
 * UploadReturn_ECReturn header with a list of UploadReturn_ECReturnDetail lines, and the header
 * and its lines both carry ReturnId. The reply inherits TalneViaResponse and adds a description
 * and a list of strings under ItemsPackage.
 */
using System;
using System.Collections.Generic;
using ECApi.TalneVia.Utilities;

namespace ECApi.TalneVia.Entities.PDIS
{
    public class UploadReturnRequest
    {
        public String ident
        {
            get { return CommonAttribute.PDIS_Ident; }
        }

        public String name
        {
            get { return CommonAttribute.PDIS_Name; }
        }

        public Int64 timestamp { get; set; }

        public List<UploadReturnItem> datas { get; set; }
    }

    public class UploadReturnItem
    {
        /// <summary>
        /// One header per item but a list of details, so a request with several returns repeats
        /// this pair instead of flattening all the lines into one list.
        /// </summary>
        public UploadReturn_ECReturn _return { get; set; }

        public List<UploadReturn_ECReturnDetail> _detail { get; set; }
    }

    public class UploadReturnResponse : TalneViaResponse
    {
        public UploadReturnResponseItem ItemsPackage { get; set; }
    }

    public class UploadReturnResponseItem
    {
        public String description { get; set; }

        public List<String> datas { get; set; }
    }

    public class UploadReturn_ECReturn
    {
        public String ReturnId { get; set; }
        public String TradeId { get; set; }
        public DateTime? ReturnTime { get; set; }
        public Int32 Type { get; set; }
        public Int32 GoodsStatus { get; set; }
        public Int64 ReasonId { get; set; }
        /// <summary>
        /// ReturnAmount, ApplyReturnAmount and AdjustmentReturnAmount are strings, not decimals, so
        /// their number format is whatever the sender writes.
        /// </summary>
        public String ReturnAmount { get; set; }
        public String Remark { get; set; }
        public String SendName { get; set; }
        public String SendPhone { get; set; }
        public String SendState { get; set; }
        public String SendCity { get; set; }
        public String SendDistrict { get; set; }
        public String SendAddress { get; set; }
        public String LogisticsID { get; set; }
        public String ExpressNo { get; set; }
        public String ReceiverName { get; set; }
        public String ReceiverPhone { get; set; }
        public String ReceiverState { get; set; }
        public String ReceiverCity { get; set; }
        public String ReceiverDistrict { get; set; }
        public String ReceiverAddress { get; set; }
        /// <summary>
        /// IsCompleted, IsRefuse and IsWriteStoreBillNo default to false when unset, while the time
        /// fields around them are nullable DateTime.
        /// </summary>
        public Boolean IsCompleted { get; set; }
        public String CodingCode { get; set; }
        public String CodingCodeText { get; set; }
        public Int64 WorkflowId { get; set; }
        public DateTime? CreateTime { get; set; }
        public Int64 CreateUserId { get; set; }
        public String CreateUserName { get; set; }
        public DateTime? UpdateTime { get; set; }
        public Int64 UpdateUserId { get; set; }
        public String UpdateUserName { get; set; }
        public String Version { get; set; }
        public Boolean IsRefuse { get; set; }
        public DateTime? PostedTime { get; set; }
        public DateTime? SendTime { get; set; }
        public String SaleSendBillId { get; set; }
        public String ReturnUnitId { get; set; }
        public Int32 ReturnUnitType { get; set; }
        public String Status { get; set; }
        public String ReturnNo { get; set; }

        public Boolean IsWriteStoreBillNo { get; set; }
        public DateTime? InAccountTime { get; set; }
        public String ReturnOpenId { get; set; }
        public String ApplyReturnAmount { get; set; }
        public String AdjustmentReturnAmount { get; set; }
    }
    public class UploadReturn_ECReturnDetail
    {
        /// <summary>
        /// Id is Int64, while UnitPrice, DiscountPrice, Discount, DiscountAmount and Quantity are
        /// strings. No line total is computed in this type.
        /// </summary>
        public Int64 Id { get; set; }
        public String ReturnId { get; set; }
        public Int64 GoodsId { get; set; }
        public Int64 ColorId { get; set; }
        public Int64 SizeId { get; set; }
        public Int64 SpecId { get; set; }
        public String ItemCode { get; set; }
        public String UnitPrice { get; set; }
        public String DiscountPrice { get; set; }
        public String Discount { get; set; }
        public String DiscountAmount { get; set; }
        public String Quantity { get; set; }
        public String SaleSceneId { get; set; }
    }
}
