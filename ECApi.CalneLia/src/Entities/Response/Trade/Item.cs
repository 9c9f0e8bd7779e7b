using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    /// <summary>
    /// 交易明细(商品项)
    /// </summary>
    public class Item
    {
        /// <summary>
        /// Int64, because ids can exceed the int range.
        /// </summary>
        public Int64 id { get; set; }
        
       /// <summary>
        /// 商品数量|Int|是
        /// </summary>		
        public double qty { get; set; }


        /// <summary>
        /// 商品价格|Decimal(25,12)|是
        /// </summary>		
        public double price { get; set; }


        /// <summary>
        /// 总价|Decimal(20,2)|是
        /// </summary>		
        public double amount { get; set; }

        /// <summary>
        /// 规格编码|String(20)|否
        /// </summary>		
        public String sku_code { get; set; }

        /// <summary>
        /// 平台sku编码|String(20)|否
        /// </summary>		
        public String item_sku_id { get; set; }

        /// <summary>
        /// 规格备注|String(255)|否
        /// </summary>		
        public String sku_note { get; set; }

        /// <summary>
        /// 商品名|String(120)|是
        /// </summary>		
        public String item_name { get; set; }

        /// <summary>
        /// discount_fee and amount_after are double here, but strings in OrderItem; converting
        /// between the two types needs explicit parsing.
        /// </summary>
        public double discount_fee { get; set; }

        public double amount_after { get; set; }

        /// <summary>
        /// 商品编码|String(20)|否
        /// </summary>		
        public String item_code { get; set; }

        /// <summary>
        /// 平台商品编码|String(40)|是
        /// </summary>		
        public String item_id { get; set; }

        /// <summary>
        /// Quantity actually received for this return line, kept apart from qty.
        /// </summary>
        public double real_in { get; set; }
        /// <summary>
        /// 备注|String(500)|否
        /// </summary>		
        public String note { get; set; }

        /// <summary>
        /// Null when the response omits the field, so check for null before looping.
        /// </summary>
        public Unique[] detail_unique { get; set; }

        /// <summary>
        /// Batch is not declared among these types, while other details use dBatch; keep the two
        /// apart.
        /// </summary>
        public Batch[] detail_batch { get; set; }
    }
}
