/*
 * One page of item records. Each MallItemQueryItem holds item-level data such as category,
 * supplier, sizes and prices, and nests its own SKUs in skus. A full item list therefore comes
 * from walking every page, and a full SKU list from walking each item's skus.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Goods
{
    [Serializable]
    public class MallItemQueryResponse : ApiResult
    {
        /// <summary>
        /// A flag of this response, separate from the base result.
        /// </summary>
        public bool issuccess { get; set; }
        public int page_index { get; set; }
        public int page_size { get; set; }
        /// <summary>
        /// True when more pages follow; request again with the next page_index.
        /// </summary>
        public bool has_next { get; set; }
        /// <summary>
        /// Holds this page's items only; the SKUs sit inside each item.
        /// </summary>
        public List<MallItemQueryItem> datas { get; set; }
    }


    /// <summary>
    /// Most numeric fields are nullable, so a missing price or size stays null instead of 0. The
    /// ids do not match the other types' id types: c_id is int? here but a string in JstCategory,
    /// and supplier_id is int? here but a string in JstSupplier.
    /// </summary>
    [Serializable]
    public class MallItemQueryItem
    {
        //产品线ID
        public int? c_id { get; set; }

        //产品线名称
        public string c_name { get; set; }

        //仓库
        public int? co_id { get; set; }

        //商家自己的商品编码
        public string i_id { get; set; }

        //商家自己的商品编码
        public string sku_id { get; set; }

        //商品名称
        public string name { get; set; }

        //属性成长值
        public string properties_value { get; set; }

        //商家编码
        public string sku_code { get; set; }

        //售价
        public decimal? s_price { get; set; }

        //市场价
        public decimal? market_price { get; set; }

    //成本价
    public decimal? c_price { get; set; }

        //长
        public decimal? l { get; set; }

        //宽
        public decimal? w { get; set; }

        //高
        public decimal? h { get; set; }

        //重量
        public decimal? weight { get; set; }

        //供应商编码
        public int? supplier_id { get; set; }

        //供应商名称
        public string supplier_name { get; set; }

        //供应商商家商品编码
        public string supplier_i_id { get; set; }

        //商家备注
        public string remark { get; set; }

        //品牌名称
        public string brand { get; set; }

        //图片
        public string pic { get; set; }

        //多种规格
        public string sku_pic { get; set; }

        //SKU
        public List<JstSku> skus { get; set; }
    }
    
}
