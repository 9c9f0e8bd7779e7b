// Stand-in for the Qimen cloud SDK (QimenCloud.Api), scene a1q40taq0j: the Jst sale-out list query
// (jushuitan.saleout.list.query), with the members 008 TradeDeliverys uses.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QimenCloud.Api.scenea1q40taq0j.Request
{
    public class JushuitanSaleoutListQueryRequest : BaseQimenCloudRequest<Response.JushuitanSaleoutListQueryResponse>
    {
        public int? PageIndex { get; set; }
        public int? PageSize { get; set; }
        /// <summary>yyyy-MM-dd HH:mm:ss</summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public long? ShopId { get; set; }
        public List<string> SoIds { get; set; }
        public string Status { get; set; }
        public string CustomerId { get; set; }

        public override string GetApiName()
        {
            return "jushuitan.saleout.list.query";
        }

        public override IDictionary<string, string> GetParameters()
        {
            return new Dictionary<string, string>
            {
                { "page_index", PageIndex?.ToString() },
                { "page_size", PageSize?.ToString() },
                { "start_time", StartTime },
                { "end_time", EndTime },
                { "shop_id", ShopId?.ToString() },
                { "so_ids", SoIds == null ? null : string.Join(",", SoIds) },
                { "status", Status },
                { "customerId", CustomerId }
            };
        }
    }
}

namespace QimenCloud.Api.scenea1q40taq0j.Response
{
    public class JushuitanSaleoutListQueryResponse : QimenCloudResponse
    {
        [JsonProperty("datas")]
        public List<DatasDomain> Datas { get; set; }

        [JsonProperty("data_count")]
        public long DataCount { get; set; }

        [JsonProperty("has_next")]
        public bool HasNext { get; set; }

        public class DatasDomain
        {
            [JsonProperty("o_id")] public long OId { get; set; }
            [JsonProperty("io_id")] public long IoId { get; set; }
            [JsonProperty("wms_co_id")] public long WmsCoId { get; set; }
            [JsonProperty("co_id")] public long CoId { get; set; }
            [JsonProperty("shop_id")] public long ShopId { get; set; }
            [JsonProperty("so_id")] public string SoId { get; set; }
            [JsonProperty("io_date")] public string IoDate { get; set; }
            [JsonProperty("created")] public string Created { get; set; }
            [JsonProperty("status")] public string Status { get; set; }
            [JsonProperty("remark")] public string Remark { get; set; }
            [JsonProperty("shop_buyer_id")] public string ShopBuyerId { get; set; }
            [JsonProperty("receiver_state")] public string ReceiverState { get; set; }
            [JsonProperty("receiver_city")] public string ReceiverCity { get; set; }
            [JsonProperty("receiver_district")] public string ReceiverDistrict { get; set; }
            [JsonProperty("l_id")] public string LId { get; set; }
            [JsonProperty("lc_id")] public string LcId { get; set; }
            [JsonProperty("invoice_title")] public string InvoiceTitle { get; set; }
            [JsonProperty("buyer_message")] public string BuyerMessage { get; set; }
            [JsonProperty("is_cod")] public bool? IsCod { get; set; }
            [JsonProperty("pay_amount")] public string PayAmount { get; set; }
            [JsonProperty("weight")] public string Weight { get; set; }
            [JsonProperty("f_weight")] public string FWeight { get; set; }
            [JsonProperty("modified")] public string Modified { get; set; }
            [JsonProperty("items")] public List<ItemsDomain> Items { get; set; }
        }

        public class ItemsDomain
        {
            [JsonProperty("ioi_id")] public long IoiId { get; set; }
            [JsonProperty("sku_id")] public string SkuId { get; set; }
            [JsonProperty("name")] public string Name { get; set; }
            [JsonProperty("properties_value")] public string PropertiesValue { get; set; }
            [JsonProperty("qty")] public string Qty { get; set; }
            [JsonProperty("sale_price")] public string SalePrice { get; set; }
        }
    }
}
