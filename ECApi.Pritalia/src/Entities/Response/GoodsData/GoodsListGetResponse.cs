namespace ECApi.Pritalia.Entities.Response.GoodsData
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Return detail reply, kept in this file with the goods list.
    /// </summary>
    public class ReturnDetailGetItemResponse
    {
        public PageItem page { get; set; }

        public List<ReturnDetailGetItem> returnDetailGetItems { get; set; }
    }

    public class ReturnDetailGetItem
    {
        public string e3_return_order_sn { get; set; }
        public string refund_deal_code { get; set; }

        public string order_sn { get; set; }

        public int return_order_status { get; set; }

        public string pos_code { get; set; }

        public string fhck { get; set; }

        public string lylx_name { get; set; }

        public string pay_code { get; set; }

        public string pay_name { get; set; }

        /// <summary>
        /// Nullable, so a return not yet stored reads as null.
        /// </summary>
        public DateTime? warehousingTime { get; set; }

    }


    /// <summary>
    /// Reply to the goods list request.
    /// </summary>
    public class GoodsListGetResponse
    {
        public PageItem page { get; set; }

        public List<GoodsListItem> goodsListGet { get; set; }
    }

    /// <summary>
    /// One goods record; prices and weight are non-nullable decimals, so missing values read as
    /// zero.
    /// </summary>
    public class GoodsListItem
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        public string goodsSn { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string goodsName { get; set; }

        /// <summary>
        /// 尺码组编码
        /// </summary>
        public string sizeRangeCode { get; set; }

        /// <summary>
        /// 尺码组名称
        /// </summary>
        public string sizeRangeName { get; set; }

        /// <summary>
        /// 品牌编码
        /// </summary>
        public string brandCode { get; set; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brandName { get; set; }

        /// <summary>
        /// 类别编码
        /// </summary>
        public string catCode { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string catName { get; set; }


        /// <summary>
        /// 顶级类别编码
        /// </summary>
        public string topCatCode { get; set; }

        /// <summary>
        /// 顶级类别名称
        /// </summary>
        public string topCatName { get; set; }

        /// <summary>
        /// 系列编码
        /// </summary>
        public string seriesCode { get; set; }

        /// <summary>
        /// 系列名称
        /// </summary>
        public string seriesName { get; set; }

        /// <summary>
        /// 年份编码
        /// </summary>
        public string yearCode { get; set; }

        /// <summary>
        /// 年份名称
        /// </summary>
        public string yearName { get; set; }

        /// <summary>
        /// 季节编码
        /// </summary>
        public string seasonCode { get; set; }

        /// <summary>
        /// 季节名称
        /// </summary>
        public string seasonName { get; set; }

        /// <summary>
        /// 单位编码
        /// </summary>
        public string dwCode { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string dwName { get; set; }

        /// <summary>
        /// 重里
        /// </summary>
        public decimal goodsWeight { get; set; }

        /// <summary>
        /// 计算工价的方式
        /// </summary>
        public int jgjs_type { get; set; }

        /// <summary>
        /// 工时
        /// </summary>
        public decimal work_fee { get; set; }

        /// <summary>
        /// 吊牌价
        /// </summary>
        public decimal marketPrice { get; set; }

        /// <summary>
        /// 供应商价格
        /// </summary>
        public decimal shopPrice { get; set; }

        /// <summary>
        /// 出库价
        /// </summary>
        public decimal ckj { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public decimal cbj { get; set; }

        /// <summary>
        /// 渠道同款号
        /// </summary>
        public string qdtjd { get; set; }

        /// <summary>
        /// 渠道同款开始折扣时间
        /// </summary>
        public DateTime? qdtjd_start_time { get; set; }

        /// <summary>
        /// 渠道同款结束折扣时间
        /// </summary>
        public DateTime? qdtjd_end_time { get; set; }

        /// <summary>
        /// 厂商编码
        /// </summary>
        public string ghsCode { get; set; }

        /// <summary>
        /// 厂商名称
        /// </summary>
        public string ghsName { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string goodsDesc { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? created { get; set; }
    }
}
