/*
 * One SKU record, used both in SkuQueryResponse.datas and in MallItemQueryItem.skus. Prices and
 * weight are nullable decimals, and enabled is an int flag.
 */
using System;

namespace ECApi.Jst.Entities.Response.Goods
{
    [Serializable]
    public class JstSku
    {
        //商家自己的商品编码
        public string sku_id { get; set; }

        //商家自己的商品编码
        public string i_id { get; set; }

        //商品名称
        public string name { get; set; }

        //售价
        public decimal? sale_price { get; set; }

        //成本价
        public decimal? cost_price { get; set; }

        //属性成长值
        public string properties_value { get; set; }

        //图片
        public string pic { get; set; }

        //商家编码
        public string sku_codes { get; set; }

        //0停用,1启用
        public int enabled { get; set; }

        //重量
        public decimal? weight { get; set; }
        
        /// <summary>
        /// Nullable like the other prices.
        /// </summary>
        public decimal? market_price { get; set; }

        /// <summary>
        /// Nullable, so a record with no modification time is allowed.
        /// </summary>
        public DateTime? modified { get; set; }
    }
}
