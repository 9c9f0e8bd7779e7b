/*
 * One page of after-sale return records. Each RefundSingleQueryResponseItem holds a return's ids,
 * dates, status strings, amounts and its SKU lines in items. Some types differ from the order
 * types here: shop_id is an int, freight is a string and not a decimal, and o_id is a long.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Order
{
    /// <summary>
    /// Paging follows the same page_index, page_size and has_next pattern as the other results; the
    /// class has no Serializable mark while its items do.
    /// </summary>
    public class RefundSingleQueryResponse	 : ApiResult
    {
        /// <summary>
        /// 当前页码
        /// </summary>
        public int page_index { get; set; }

        /// <summary>
        /// 每页行数
        /// </summary>
        public int page_size { get; set; }

        /// <summary>
        /// 是否有下一页
        /// </summary>
        public bool has_next { get; set; }

        /// <summary>
        /// A flag of this response, kept apart from the base result.
        /// </summary>
        public bool issuccess { get; set; }

        /// <summary>
        /// This page's return records only.
        /// </summary>
        public List<RefundSingleQueryResponseItem> datas { get; set; }
    }

    /// <summary>
    /// as_date is a plain DateTime, so it reads DateTime.MinValue when missing, while created,
    /// modified and confirm_date are nullable. refund and payment are nullable decimals; freight is
    /// a string and has to be parsed before it is used in sums.
    /// </summary>
    [Serializable]
    public class RefundSingleQueryResponseItem
    {
        //退货单号
        public string as_id { get; set; }

        //退货日期
        public DateTime as_date { get; set; }

        //平台的售后申请ID
        public string outer_as_id { get; set; }

        //订单id
        public long o_id { get; set; }

        //外部单号
        public string so_id { get; set; }

        //审核状态，1":"未审核","2":"已审核"
        public string type { get; set; }

        //创建日期
        public DateTime? created { get; set; }

        //修改时间
        public DateTime? modified { get; set; }

        //退货单状态
        public string status { get; set; }

        //作废/delete
        public string shop_status { get; set; }

        //备注
        public string remark { get; set; }

        //买家回退状态
        public string good_status { get; set; }

        //问题单类型
        public string question_type { get; set; }

        //退货仓库
        public string warehouse { get; set; }

        //退回金额
        public decimal? refund { get; set; }

        //退回邮费
        public decimal? payment { get; set; }

        //买家ID
        public string shop_buyer_id { get; set; }

        //店铺ID
        public int shop_id { get; set; }

        //买家姓名
        public string receiver_name { get; set; }

        //物流公司
        public string logistics_company { get; set; }

        //物流单号
        public string l_id { get; set; }

        //退货仓库码
        public string wh_id { get; set; }

        //分销商编号
        public string drp_co_id_from { get; set; }

        //退货仓库编码
        public string wms_co_id { get; set; }

        //退货单确认时间
        public DateTime? confirm_date { get; set; }

        //售后换货邮费字段(已定义）
        public string freight { get; set; }

        //用于区分状态（商家单据的状态）
        public string node { get; set; }

        //SKU信息
        public List<RefundSingleQuerySkuItem> items { get; set; }
    }

    /// <summary>
    /// One return SKU line. qty and r_qty are plain ints, so qty minus r_qty gives what is still to
    /// come back: 5 with 3 back leaves 2.
    /// </summary>
    [Serializable]
    public class RefundSingleQuerySkuItem
    {
        /// <summary>
        /// A long here, while the parent record holds as_id as a string, so matching a line to its
        /// return needs a conversion.
        /// </summary>
        public long as_id { get; set; }

        //退货单行ID
        public long asi_id { get; set; }

        //sku
        public string sku_id { get; set; }

        //sku数量
        public int qty { get; set; }

        //售价
        public decimal? price { get; set; }

        //金额
        public decimal? amount { get; set; }

        //sku名称
        public string name { get; set; }

        //图片
        public string pic { get; set; }

        //货品类型
        public string type { get; set; }

        //规格
        public string properties_value { get; set; }
        
        //售退货商品行已回库数量
        public int r_qty { get; set; }
    }
}
