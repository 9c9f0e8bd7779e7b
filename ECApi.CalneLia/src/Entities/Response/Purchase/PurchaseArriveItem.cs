using System.Xml.XPath;
using System.Xml.Schema;
using ECApi.CalneLia.Entities.Response.Trade;

namespace ECApi.CalneLia.Entities.Response.Purchase
{
    /// <summary>
    /// 采购进货单明细
    /// </summary>
    public class PurchaseArriveItem
    {
        /// <summary>
        /// 数量
        /// </summary>
        public double qty { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public decimal price { get; set; }
        /// <summary>
        /// 总价
        /// </summary>
        public decimal amount { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// 物品ID
        /// </summary>
        public string item_id { get; set; }
        /// <summary>
        /// 规格ID
        /// </summary>
        public string item_sku_id { get; set; }
        /// <summary>
        /// 物品编码
        /// </summary>
        public string item_code { get; set; }
        /// <summary>
        /// 物品名称
        /// </summary>
        public string item_name { get; set; }
        /// <summary>
        /// 规格编码
        /// </summary>
        public string sku_code { get; set; }
        /// <summary>
        /// 规格名
        /// </summary>
        public string sku_name { get; set; }
        /// <summary>
        /// 规格备注
        /// </summary>
        public string sku_note { get; set; }
        /// <summary>
        /// 税率
        /// </summary>
        public decimal tax_rate { get; set; }
        /// <summary>
        /// 税额
        /// </summary>
        public decimal tax_amount { get; set; }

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
