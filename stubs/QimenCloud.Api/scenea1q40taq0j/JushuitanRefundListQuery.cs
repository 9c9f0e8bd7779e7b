// Stand-in for the Qimen cloud SDK (QimenCloud.Api), scene a1q40taq0j: the Jst refund list query
// (jushuitan.refund.list.query), with the members 008 TradeReturn uses.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QimenCloud.Api.scenea1q40taq0j.Request
{
    public class JushuitanRefundListQueryRequest : BaseQimenCloudRequest<Response.JushuitanRefundListQueryResponse>
    {
        public int? PageIndex { get; set; }
        public int? PageSize { get; set; }
        /// <summary>yyyy-MM-dd HH:mm:ss</summary>
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public long? ShopId { get; set; }
        public List<string> SoIds { get; set; }
        public string CustomerId { get; set; }

        public override string GetApiName()
        {
            return "jushuitan.refund.list.query";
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
                { "customerId", CustomerId }
            };
        }
    }
}

namespace QimenCloud.Api.scenea1q40taq0j.Response
{
    public class JushuitanRefundListQueryResponse : QimenCloudResponse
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
            [JsonProperty("as_id")] public long AsId { get; set; }
            [JsonProperty("wh_id")] public long WhId { get; set; }
            [JsonProperty("wms_co_id")] public long WmsCoId { get; set; }
            [JsonProperty("so_id")] public string SoId { get; set; }
            [JsonProperty("shop_status")] public string ShopStatus { get; set; }
            [JsonProperty("status")] public string Status { get; set; }
            [JsonProperty("remark")] public string Remark { get; set; }
            [JsonProperty("shop_buyer_id")] public string ShopBuyerId { get; set; }
            [JsonProperty("type")] public string Type { get; set; }
            [JsonProperty("warehouse")] public string Warehouse { get; set; }
            [JsonProperty("freight")] public string Freight { get; set; }
            [JsonProperty("l_id")] public string LId { get; set; }
            [JsonProperty("logistics_company")] public string LogisticsCompany { get; set; }
            [JsonProperty("drp_co_id_from")] public string DrpCoIdFrom { get; set; }
            [JsonProperty("refund")] public string Refund { get; set; }
            [JsonProperty("as_date")] public string AsDate { get; set; }
            [JsonProperty("confirm_date")] public string ConfirmDate { get; set; }
            [JsonProperty("modified")] public string Modified { get; set; }
            [JsonProperty("shop_id")] public string ShopId { get; set; }
            [JsonProperty("items")] public List<ItemsDomain> Items { get; set; }
        }

        public class ItemsDomain
        {
            [JsonProperty("asi_id")] public long AsiId { get; set; }
            [JsonProperty("sku_id")] public string SkuId { get; set; }
            [JsonProperty("name")] public string Name { get; set; }
            [JsonProperty("type")] public string Type { get; set; }
            [JsonProperty("properties_value")] public string PropertiesValue { get; set; }
            [JsonProperty("qty")] public string Qty { get; set; }
            [JsonProperty("r_qty")] public string RQty { get; set; }
            [JsonProperty("price")] public string Price { get; set; }
            [JsonProperty("amount")] public string Amount { get; set; }
        }
    }
}
