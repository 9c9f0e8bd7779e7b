using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Goods
{
    /// <summary>
    /// 新增或更新SPU(商品款式)
    /// </summary>
    [Serializable]
    public class ItemUploadRequest : ApiRequest
    {
        /// <summary>
        /// The constructor fixes the style-upload endpoint and starts with an empty batch. The skus
        /// list inside each item still starts as null.
        /// </summary>
        public ItemUploadRequest()
        {
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "item.upload";
            // Starts empty so styles can be added directly.
            NoNameData = new List<ItemUploadItem>();
        }
       /// <summary>
       /// One entry per style. Each style carries its own SKU list.
       /// </summary>
       public List<ItemUploadItem>  NoNameData { get; set; }
    }

    /// <summary>
    /// 新增或更新SPU(商品款式)
    /// </summary>
    [Serializable]
    public class ItemUploadItem
    {
        /// <summary>
        /// 店铺编号
        /// </summary>
        public int shop_id { get; set; }
        /// <summary>
        /// 商品款式编码
        /// </summary>
        public string i_id { get; set; }
        /// <summary>
        /// 后台内部关联的商品编码
        /// </summary>
        public string shop_i_id { get; set; }
        /// <summary>
        /// 款式名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 是否启用 1 启用 0 否
        /// </summary>
        public int enabled => 1;
        /// <summary>
        /// 品牌名称(已有品牌很杂乱，要求规范化后再传递，统一为拼音的首字母大写)
        /// </summary>
        public string brand_name { get; set; }
        /// <summary>
        /// SKU列表
        /// </summary>
        public List<ItemUploadSkuItem> skus { get; set; }
    }

    /// <summary>
    /// skus对象
    /// </summary>
    [Serializable]
    public class ItemUploadSkuItem
    {
        /// <summary>
        /// 商品自动编码
        /// </summary>
        public string sku_id { get; set; }
        /// <summary>
        /// 后台内部关联的商品编码
        /// </summary>
        public string shop_sku_id { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        public string sku_code { get; set; }
        /// <summary>
        /// 简称
        /// </summary>
        public string short_name { get; set; }
        /// <summary>
        /// 卖家价
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 颜色:（聚水潭系统：颜色可空）
        /// </summary>
        public string color { get; set; }
        /// <summary>
        /// 属性名称,写死为“尺码”
        /// </summary>
        public string properties_name => "尺码";
        /// <summary>
        /// 属性值(尺码)：SKU的尺码属性值（聚水潭尺码属性必填，取值：标准尺码）
        /// </summary>
        public string properties_value { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public string pic { get; set; }
        /// <summary>
        /// 大图
        /// </summary>
        public string pic_big { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public int enabled => 1;
        /// <summary>
        /// 重量
        /// </summary>
        public int weight { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brand_name { get; set; }
    }
}
