/*
 * One page of sales outbound records. Each OrdersOutSimpleQueryResponseItem holds a shipment's
 * ids, receiver, logistics data, amounts and its SKU lines in items. The id types differ from the
 * other order types: io_id, o_id and wms_co_id are long here, while OrdersSingleQueryResponseItem
 * holds o_id and wms_co_id as strings. Code that joins the two must convert between them.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Order
{
    [Serializable]
    public class OrdersOutSimpleQueryResponse : ApiResult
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
        /// True when another page follows, so a caller collects all rows by asking for the next
        /// page_index until this is false.
        /// </summary>
        public bool has_next { get; set; }
        /// <summary>
        /// This page's outbound records only.
        /// </summary>
        public List<OrdersOutSimpleQueryResponseItem> datas { get; set; }
    }

    /// <summary>
    /// created and io_date are strings, while modified is DateTime?, so only modified can be
    /// compared as a time without parsing. weight and f_weight are both nullable, so either may be
    /// missing.
    /// </summary>
    [Serializable]
    public class OrdersOutSimpleQueryResponseItem 
    {
        //系统订单编号
        public string co_id { get; set; }

        //店铺ID
        public string shop_id { get; set; }

        //销售出库单编号
        public long io_id { get; set; }

        //系统订单编号
        public long o_id { get; set; }

        //外部订单号
        public string so_id { get; set; }

        //下单时间
        public string created { get; set; }

        //订单修改时间
        public DateTime? modified { get; set; }

        //订单状态
        public string status { get; set; }

        //发票抬头
        public string invoice_title { get; set; }

        //买家ID
        public string shop_buyer_id { get; set; }

        //国家
        public string receiver_country { get; set; }

        //省
        public string receiver_state { get; set; }

        //市
        public string receiver_city { get; set; }

        //区
        public string receiver_district { get; set; }

        //收件人地址
        public string receiver_address { get; set; }

        //收件人名称
        public string receiver_name { get; set; }

        //移动电话
        public string receiver_mobile { get; set; }

        //固定电话
        public string receiver_phone { get; set; }

        //买家留言
        public string buyer_message { get; set; }

        //卖家备注
        public string remark { get; set; }

        //是否货到付款
        public bool? is_cod { get; set; }

        //内部物流公司编码
        public string lc_id { get; set; }

        //物流单号
        public string l_id { get; set; }

        //仓库
        public long wms_co_id { get; set; }

        //重量
        public decimal? weight { get; set; }

        //输入重量
        public decimal? f_weight { get; set; }

        //实付金额
        public decimal? pay_amount { get; set; }

        //邮费
        public decimal? freight { get; set; }

        //订单日期
        public string io_date { get; set; }

        //SKU信息
        public List<OrdersOutSimpleQuerySkuItem> items { get; set; }
    }

    /// <summary>
    /// One SKU line of an outbound record. qty is a plain int, so it reads 0 when missing, while
    /// sale_price is nullable. A line total is qty times sale_price: 2 at 15.50 gives 31.00.
    /// </summary>
    [Serializable]
    public class OrdersOutSimpleQuerySkuItem 
    {
        //销售订单出库单商品行ID
        public string ioi_id { get; set; }

        //sku编码
        public string sku_id { get; set; }

        //sku名称
        public string name { get; set; }

        //图片
        public string pic { get; set; }

        //销售数量
        public int qty { get; set; }

        //销售价格
        public decimal? sale_price { get; set; }

        //规格
        public string properties_value { get; set; }

    }
}
