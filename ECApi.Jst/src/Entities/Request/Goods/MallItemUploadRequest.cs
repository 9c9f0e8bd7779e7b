using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Goods
{
    /// <summary>
    /// Only the method name is set here. NoNameData stays null until the caller assigns a list.
    /// </summary>
    [Serializable]
    public class MallItemUploadRequest : ApiRequest
    {
        /// <summary>
        /// Unlike the other upload requests, no batch list is created here.
        /// </summary>
        public MallItemUploadRequest()
        {
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "mall.item.upload";
        }
        /// <summary>
        /// The caller must assign this list before sending; otherwise the batch goes out null.
        /// </summary>
        public List<MallItemUploadItem> NoNameData { get; set; }
    }

    /// <summary>
    /// 新增或修改商品
    /// </summary>
    [Serializable]
    public class MallItemUploadItem
    {
        /// <summary>
        /// 分类
        /// </summary>
        public string c_name { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string i_id { get; set; }
        /// <summary>
        /// SKU编码
        /// </summary>
        public string sku_id { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 属性
        /// </summary>
        public string properties_value { get; set; }
        /// <summary>
        /// 商家编码
        /// </summary>
        public string sku_code { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public decimal? s_price { get; set; }
        /// <summary>
        /// 市场价
        /// </summary>
        public decimal? market_price { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal? c_price { get; set; }
        /// <summary>
        /// 重量
        /// </summary>
        public decimal? weight { get; set; }
        /// <summary>
        /// 供应商
        /// </summary>
        public string supplier_name { get; set; }
        /// <summary>
        /// 供应商商品编码
        /// </summary>
        public string supplier_i_id { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public string brand { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public string pic { get; set; }
        /// <summary>
        /// SKU图片
        /// </summary>
        public string sku_pic { get; set; }
    }
}
