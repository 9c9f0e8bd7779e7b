using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Goods
{
    /// <summary>
    /// 商品对象
    /// </summary>
    [Serializable]
    public class GoodsItem
    {
        #region 基础信息
        /// <summary>
        /// id
        /// </summary>
        public String id { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? create_time { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? modify_time { get; set; }
        /// <summary>
        /// 物品编码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 物品名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 物品简称
        /// </summary>
        public string simple_name { get; set; }
        /// <summary>
        /// 商品类别编码
        /// </summary>
        public string category_code { get; set; }
        /// <summary>
        /// 商品类别名称
        /// </summary>
        public string category_name { get; set; }
        /// <summary>
        /// 供应商编码
        /// </summary>
        public string supplier_code { get; set; }
        /// <summary>
        /// 供应商平台编码
        /// </summary>
        public string supplier_outerid { get; set; }
        /// <summary>
        /// 品牌ID
        /// </summary>
        public string item_brand_id { get; set; }
        /// <summary>
        /// 品牌编码
        /// </summary>
        public string item_brand_code { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string item_brand_name { get; set; }
        /// <summary>
        /// 单位编码
        /// </summary>
        public string item_unit_code { get; set; }
        /// <summary>
        /// 单位名称
        /// </summary>
        public string item_unit_name { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// 是否套装
        /// </summary>
        public Boolean combine { get; set; }
        /// <summary>
        /// 是否禁售
        /// </summary>
        public Boolean del { get; set; }
        /// <summary>
        /// 长度(CM)
        /// </summary>
        public double? length { get; set; }
        /// <summary>
        /// 宽度(CM)
        /// </summary>
        public double? width { get; set; }
        /// <summary>
        /// 高度(CM)
        /// </summary>
        public double? height { get; set; }
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal? sales_price { get; set; }
        /// <summary>
        /// 采购价
        /// </summary>
        public decimal? purchase_price { get; set; }
        /// <summary>
        /// 代理价
        /// </summary>
        public decimal? agent_price { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal? cost_price { get; set; }
        /// <summary>
        /// 图片链接
        /// </summary>
        public String pic_url { get; set; }
        /// <summary>
        /// 商品属性(1 串号物品 2批次物品 3常规物品)
        /// </summary>
        public int item_add_attribute { get; set; }
        /// <summary>
        ///  体积 cm3
        /// </summary>
        public double? volume { get; set; }
        /// <summary>
        /// 规格明细
        /// </summary>
        public GoodsSkuItem[] skus { get; set; }
        #endregion
    }
}
