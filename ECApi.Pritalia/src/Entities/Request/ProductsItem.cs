namespace ECApi.Pritalia.Entities.Request
{
    using Newtonsoft.Json;
    using System;


    /// <summary>
    /// Goods record; the flags below are integer codes, with 1 meaning on for sale and distribution
    /// and 1 meaning disabled.
    /// </summary>
    public class ProductsItem
    {

        /// <summary>
        /// 1-可发货 0-不可发货
        /// </summary>
        public int is_on_sale { get; set; }

        /// <summary>
        /// E3商品编码
        /// </summary>
        public long goods_id { get; set; }

        /// <summary>
        /// 禁用状态标志(0-启用，1-禁用)
        /// </summary>
        public int disable { get; set; }

        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime add_time { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string creator { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string modifier { get; set; }

        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime last_update { get; set; }

        /// <summary>
        /// E3商品编随机编码
        /// </summary>
        public string goods_sn { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string goods_name { get; set; }

        /// <summary>
        /// 商品简称
        /// </summary>
        public string goods_sname { get; set; }

        /// <summary>
        /// 类别编码
        /// </summary>
        public string cat_code { get; set; }

        /// <summary>
        /// 品牌编码
        /// </summary>
        public string brand_code { get; set; }

        /// <summary>
        /// 年份编码
        /// </summary>
        public string year_code { get; set; }

        /// <summary>
        /// 季节编码
        /// </summary>
        public string season_code { get; set; }

        /// <summary>
        /// 系列编码
        /// </summary>
        public string series_code { get; set; }

        /// <summary>
        /// 吊牌价
        /// </summary>
        public double market_price { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public double cbj { get; set; }

        /// <summary>
        /// 供应商价格
        /// </summary>
        public double bzsj { get; set; }

        /// <summary>
        /// 出库价
        /// </summary>
        public double bzjj { get; set; }

        /// <summary>
        /// 供货商编码
        /// </summary>
        public string ghsdm { get; set; }

        /// <summary>
        /// 分享价1
        /// </summary>
        public double sj1 { get; set; }

        /// <summary>
        /// 分享价2
        /// </summary>
        public double sj2 { get; set; }

        /// <summary>
        /// 分享价3
        /// </summary>
        public double sj3 { get; set; }

        /// <summary>
        /// 无折价
        /// </summary>
        public double Sj4 { get; set; }

        /// <summary>
        /// SP
        /// </summary>
        public int sp { get; set; }

        /// <summary>
        /// 审批人
        /// </summary>
        public string spr { get; set; }

        /// <summary>
        /// SPRQ
        /// </summary>
        public DateTime sprq { get; set; }

        /// <summary>
        /// 商品是否可以分销 0:否 1:是
        /// </summary>
        public int is_distribute { get; set; }

        /// <summary>
        /// 顶级类目
        /// </summary>
        public string top_cat_name { get; set; }
    }
}
