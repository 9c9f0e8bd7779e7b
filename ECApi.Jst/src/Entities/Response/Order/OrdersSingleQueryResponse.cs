/*
 * Holds two results. The first is a page of full sales orders in orders, with nested SKU lines and
 * payment lines; the second is OrdersUploadResponse, which pairs each o_id with its so_id after an
 * upload.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Order
{
    /// <summary>
    /// Unlike most paged results here, the list is named orders, not datas.
    /// </summary>
    [Serializable]
    public class OrdersSingleQueryResponse : ApiResult
    {
        /// <summary>
        /// The page number of this result.
        /// </summary>
        public int page_index { get; set; }
        /// <summary>
        /// The page size used for this result.
        /// </summary>
        public int page_size { get; set; }
        /// <summary>
        /// True when another page follows; ask for the next page_index to go on.
        /// </summary>
        public bool has_next { get; set; }
        /// <summary>
        /// A flag of this response, kept apart from the base result.
        /// </summary>
        public bool issuccess { get; set; }
        /// <summary>
        /// This page's orders only.
        /// </summary>
        public List<OrdersSingleQueryResponseItem> orders { get; set; }
    }

    /// <summary>
    /// Dates are nullable DateTime, and amounts are nullable decimals. o_id, co_id and wms_co_id
    /// are strings here, while the outbound record holds o_id and wms_co_id as long. Each order
    /// nests SKU lines in items and payment lines in pays.
    /// </summary>
    [Serializable]
    public class OrdersSingleQueryResponseItem 
    {
        //是否货到付款
        public bool? is_cod { get; set; }

        //物流子单号（对应物流公司面单号/对应后期回写运单号）
        public string l_id { get; set; }

        //发货日期
        public DateTime? send_date { get; set; }

        //付款日期
        public DateTime? pay_date { get; set; }

        //应收邮费
        public decimal? freight { get; set; }

        //收件人-区
        public string receiver_district { get; set; }

        //收件人-街道
        public string receiver_address { get; set; }

        //仓库
        public string wms_co_id { get; set; }

        //物流公司名称
        public string logistics_company { get; set; }

        //分摊后的邮费（利润额-分摊折扣，）
        public decimal? free_amount { get; set; }

        //店铺名称
        public string shop_name { get; set; }

        //问题单类型
        public string question_type { get; set; }

        //第三方平台支付ID（对应聚水潭属性：线上支付单号，第三方平台支付ID）
        public string outer_pay_id { get; set; }

        //外部订单号
        public string so_id { get; set; }

        //订单类型
        public string type { get; set; }

        //订单来源（平台）
        public string order_from { get; set; }

        //订单状态
        public string status { get; set; }

        //订单实付金额
        public decimal? pay_amount { get; set; }

        //买家ID
        public string shop_buyer_id { get; set; }

        //店铺发货状态
        public string shop_status { get; set; }

        //收件人-省份
        public string receiver_state { get; set; }

        //收件人-市
        public string receiver_city { get; set; }

        //收件人-姓名
        public string receiver_name { get; set; }

        //收件人-手机
        public string receiver_mobile { get; set; }

        //收件人-电话
        public string receiver_phone { get; set; }

        //下单日期
        public DateTime? order_date { get; set; }

        //问题单描述
        public string question_desc { get; set; }

        //线上订单编号
        public string o_id { get; set; }

        //店铺编号
        public string shop_id { get; set; }

        //线上订单号
        public string co_id { get; set; }

        //分销商名称
        public string drp_co_name { get; set; }

        //订单备注
        public string remark { get; set; }

        //sku信息
        public List<OrdersSingleQueryResponseSkuItem> items { get; set; }

        //付款详情
        public List<OrdersSingleQueryResponsePayItem> pays { get; set; }

    }

    /// <summary>
    /// One order SKU line. qty, price, base_price and amount are all nullable, so a missing
    /// quantity or price stays null and not 0. refund_status, refund_id and item_status come back
    /// as strings.
    /// </summary>
    [Serializable]
    public class OrdersSingleQueryResponseSkuItem
    {
        //是否赠品
        public bool? is_gift { get; set; }

        //预售/现货
        public bool? is_presale { get; set; }

        //店铺SKU编码
        public string shop_sku_id { get; set; }

        //sku编码
        public string sku_id { get; set; }

        //名称
        public string name { get; set; }

    //商家编码
        public string i_id { get; set; }

    //图片
        public string pic { get; set; }

    //规格
        public string properties_value { get; set; }

    //金额
        public decimal? amount { get; set; }

    //基本价
        public decimal? base_price { get; set; }

    //销售价格
        public decimal? price { get; set; }

    //销售数量
        public int? qty { get; set; }

    //退款状态
        public string refund_status { get; set; }

    //退货单编码(发生退款时才会产生售后退货ID，单个售后退货对应一个售后退货单，可能多个售后退货对应一个退货单)
        public string refund_id { get; set; }

    //订单SKU状态
        public string item_status { get; set; }

    //平台订单子ID
        public string outer_oi_id { get; set; }

    //平台原始订单号
        public string raw_so_id { get; set; }
    }

    /// <summary>
    /// One payment line of an order. is_order_pay is a plain bool, so it reads false when missing.
    /// Because refund lines carry negative amounts, summing amount over pays gives the net paid:
    /// 100 and -20 give 80.
    /// </summary>
    [Serializable]
    public class OrdersSingleQueryResponsePayItem
    {
        //是否主订单付款信息
        public bool is_order_pay { get; set; }

        //线上支付流水号
        public string outer_pay_id { get; set; }

        //付款时间
        public DateTime? pay_date { get; set; }

        //支付渠道
        public string  payment { get; set; }

        //买家支付账号
        public string buyer_account { get; set; }

        //正向金额/退款取负
        public decimal? amount { get; set; }
    }

    /// <summary>
    /// The upload result, with its datas list and a remark.
    /// </summary>
    public class OrdersUploadResponse : ApiResult
    {
        /// <summary>
        /// Each entry links a stored o_id to the so_id that was sent.
        /// </summary>
        public List<OrdersUploadResponseItem> datas { get; set; }

        /// <summary>
        /// A free text from the result.
        /// </summary>
        public string remark { get; set; }
    }

    /// <summary>
    /// Both ids are strings here.
    /// </summary>
    public class OrdersUploadResponseItem
    {
        /// <summary>
        /// The stored order id.
        /// </summary>
        public string o_id { get; set; }

        /// <summary>
        /// The order number that was sent.
        /// </summary>
        public string so_id { get; set; }
    }
}
