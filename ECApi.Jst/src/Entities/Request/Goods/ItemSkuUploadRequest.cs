using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Goods
{
    /// <summary>
    /// 商品上传
    /// </summary>
    [Serializable]
    public class ItemSkuUploadRequest : ApiRequest
    {
        /// <summary>
        /// The batch list here is named items rather than NoNameData. Whatever serializes the
        /// request must therefore handle this name too.
        /// </summary>
        public ItemSkuUploadRequest()
        {
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "jushuitan.itemsku.upload";
            // Starts empty so SKUs can be added directly.
            items = new List<ItemSkuUploadItem>();
        }
        /// <summary>
        /// One entry per SKU. Each entry always reports enabled = 1, because that property is
        /// read-only.
        /// </summary>
        public List<ItemSkuUploadItem> items { get; set; }
    }

    /// <summary>
    /// 新增或更新SKU(商品)
    /// </summary>
    [Serializable]
    public class ItemSkuUploadItem
    {
        /// <summary>
        /// SKU编码
        /// </summary>
        public string sku_id { get; set; }
        /// <summary>
        /// 商品款式编码
        /// </summary>
        public string i_id { get; set; }
        /// <summary>
        /// 品牌(已有品牌很杂乱，要求规范化后再传递，统一为拼音的首字母大写)
        /// </summary>
        public string brand { get; set; }
        /// <summary>
        /// 虚拟分类
        /// </summary>
        public string vc_name { get; set; }
        /// <summary>
        /// 分类
        /// </summary>
        public string c_name { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public decimal? s_price { get; set; }
        /// <summary>
        ///  长度
        /// </summary>
        public decimal? l { get; set; }
        /// <summary>
        ///  宽度
        /// </summary>
        public decimal? w { get; set; }
        /// <summary>
        ///  高度
        /// </summary>
        public decimal? h { get; set; }
        /// <summary>
        /// 图片URL
        /// </summary>
        public string pic { get; set; }
        /// <summary>
        /// 大图
        /// </summary>
        public string pic_big { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 属性， 可以传 jst.properties_value 或者 name-value(TopSdk2)
        /// </summary>
        public string properties_value { get; set; }
        /// <summary>
        /// 简称
        /// </summary>
        public string short_name { get; set; }
        /// <summary>
        /// 净重
        /// </summary>
        public decimal? weight { get; set; }
        /// <summary>
        /// 是否启用 1 启用 0不启用
        /// </summary>
        public int enabled => 1;
        /// <summary>
        /// 商家编码
        /// </summary>
        public string sku_code { get; set; }
        /// <summary>
        /// 供应商编码
        /// </summary>
        public string supplier_sku_id { get; set; }//供应商商品编码
        /// <summary>
        /// 供应商名称
        /// </summary>
        public string supplier_name { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal? cost_price { get; set; }
        /// <summary>
        /// 市场价
        /// </summary>
        public decimal? market_price { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string unit { get; set; }
    }
}
