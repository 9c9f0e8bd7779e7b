using System;
using System.Xml.XPath;
using System.Xml.Schema;
using ECApi.CalneLia.Entities.Response.Trade;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// 调拨单 商品详情
    /// </summary>
    [Serializable]
    public class StockTransferItem
    {
        /// <summary>
        /// 数量|是
        /// </summary>
        public string qty { get; set; }
        /// <summary>
        /// 已入库数量|否
        /// </summary>
        public string in_qty { get; set; }
        /// <summary>
        /// 已出库数量|否
        /// </summary>
        public string out_qty { get; set; }
        /// <summary>
        /// 备注|否
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// 平台分配的原始ID|是
        /// </summary>
        public string item_id { get; set; }
        /// <summary>
        /// 平台分配的原始规格ID|是
        /// </summary>
        public string item_sku_id { get; set; }
        /// <summary>
        /// 商品编码|是
        /// </summary>
        public string item_code { get; set; }
        /// <summary>
        /// 商品名称|是
        /// </summary>
        public string item_name { get; set; }
        /// <summary>
        /// 规格编码|是
        /// </summary>
        public string sku_code { get; set; }
        /// <summary>
        /// 规格备注|是
        /// </summary>
        public string sku_note { get; set; }
        /// <summary>
        /// 规格名称|是
        /// </summary>
        public string sku_name { get; set; }
        /// <summary>
        /// 唯一码（串码）明细|否
        /// </summary>
        public dUnique[] detail_unique { get; set; }
        /// <summary>
        /// 批次明细|否
        /// </summary>
        public dBatch[] detail_batch { get; set; }
    }
}
