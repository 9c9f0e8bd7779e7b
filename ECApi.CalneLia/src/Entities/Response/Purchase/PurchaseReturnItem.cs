/*
 * Holds one line of a purchase return: quantity, price and amount, item and SKU identifiers, codes
 * and names, plus arrays of unique-code and batch details that use the dUnique and dBatch types
 * from the Trade namespace.
 */
using System.Xml.XPath;
using System.Xml.Schema;
using ECApi.CalneLia.Entities.Response.Trade;

namespace ECApi.CalneLia.Entities.Response.Purchase
{
    /// <summary>
    /// 采购退单明细
    /// </summary>
    public class PurchaseReturnItem
    {
        /// <summary>
        /// qty is a double and price and amount are decimal; amount is stored as its own value and
        /// is not computed from qty and price here.
        /// </summary>
        public double qty { get; set; }
        public decimal price { get; set; }
        public decimal amount { get; set; }
        public string note { get; set; }
        public string item_id { get; set; }

        public string item_sku_id { get; set; }

        public string item_code { get; set; }

        public string item_name { get; set; }

        public string sku_code { get; set; }

        public string sku_note { get; set; }

        public string sku_name { get; set; }
        /// <summary>
        /// 唯一码明细|是
        /// </summary>
        public dUnique[] detail_unique { get; set; }

        /// <summary>
        /// 批次明细|是
        /// </summary>
        public dBatch[] detail_batch { get; set; }
    }
}
