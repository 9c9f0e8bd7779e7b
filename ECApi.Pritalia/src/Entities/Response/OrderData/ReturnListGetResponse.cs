/*
 * Paged reply for return orders. ReturnListGetResponse holds the page counters and the list; each
 * ReturnListGetItem describes one return, with its line items in ReturnListGetItemDetail.
 */
namespace ECApi.Pritalia.Entities.Response.OrderData
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Derives from ApiRequest, so it also carries serviceType, billId, BranchId and ApiData, all
    /// marked JsonIgnore.
    /// </summary>
    public class ReturnListGetResponse : ApiRequest
    {
        public PageItem page { get; set; }

        /// <summary>
        /// Named orderListGets like the order reply, but it holds ReturnListGetItem entries.
        /// </summary>
        public List<ReturnListGetItem> orderListGets { get; set; }
    }

    public class ReturnListGetItem
    {
        /// <summary>
        /// 退换货单号
        /// </summary>
        public string return_order_sn { get; set; }

        /// <summary>
        /// 退款/换货订单号
        /// </summary>
        public string refund_deal_code { get; set; }

        /// <summary>
        /// 来源类型
        /// </summary>
        public string lylx { get; set; }

        /// <summary>
        /// 物流公司code
        /// </summary>
        public string return_shipping_code { get; set; }

        /// <summary>
        /// 物流单号
        /// </summary>
        public string return_shipping_sn { get; set; }

        public string sd_code { get; set; }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime? last_update { get; set; }

        /// <summary>
        /// 仓库编码
        /// </summary>
        public string fhck { get; set; }

        /// <summary>
        /// 退货申请时间
        /// </summary>
        public DateTime? add_time { get; set; }

        public string receiver_addr { get; set; }

        public string return_shipping_name { get; set; }

        /// <summary>
        /// This is an int, so it reads as 0 when the field is missing.
        /// </summary>
        public int return_order_status { get; set; }

        /// <summary>
        /// The line items of this return. It stays null when the reply omits them.
        /// </summary>
        public List<ReturnListGetItemDetail> orderDetailGets { get; set; }
    }

    public class ReturnListGetItemDetail
    {
        /// <summary>
        /// 商品编码sn
        /// </summary>
        public string goods_sn { get; set; }

        public string sku { get; set; }

        /// <summary>
        /// goods_number is text while goods_number_return_sj below is an int. The price fields that
        /// follow are strings too.
        /// </summary>
        public string goods_number { get; set; }

        public int goods_number_return_sj { get; set; }

        public string goods_price { get; set; }

        public string shop_price { get; set; }

        public string share_price { get; set; }

        public string barcode { get; set; }

        public string color_code { get; set; }

        public string color_name { get; set; }

        public string size_code { get; set; }

        public string size_name { get; set; }

        public string brand_name { get; set; }
    }
}
