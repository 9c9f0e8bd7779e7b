namespace ECApi.Pritalia.Entities.Response.OrderData
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Order list reply; it derives from the request base, so its ApiData serializes the whole
    /// reply.
    /// </summary>
    public class OrderListGetResponse : ApiRequest
    {
        public PageItem page { get; set; }

        public List<OrderListGetItem> orderListGets { get; set; }
    }


    /// <summary>
    /// 订单列表
    /// </summary>
    public class OrderListGetItem
    {
        /// <summary>
        /// 电商平台订单号
        /// </summary>
        public string order_sn { get; set; }

        /// <summary>
        /// E3订单号
        /// </summary>
        public string deal_code { get; set; }

        /// <summary>
        /// 支付状态，其他不显示
        /// </summary>
        public int pay_status { get; set; }

        /// <summary>
        /// 订单状态，其他不显示
        /// </summary>
        public int order_status { get; set; }

        /// <summary>
        /// 发货状态，其他不显示
        /// </summary>
        public int shipping_status { get; set; }

        /// <summary>
        /// 来源类型
        /// </summary>
        public int lylx { get; set; }

        /// <summary>
        /// 配送方式代码
        /// </summary>
        public string shipping_code { get; set; }

        /// <summary>
        /// 配送单号
        /// </summary>
        public string shipping_sn { get; set; }

        /// <summary>
        /// 发货费用
        /// </summary>
        public string shipping_fee { get; set; }

        /// <summary>
        /// 外单来源编码
        /// </summary>
        public string sd_code { get; set; }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime? last_update { get; set; }

        /// <summary>
        /// 发货仓库
        /// </summary>
        public string fhck { get; set; }

        /// <summary>
        /// 线下渠道编码
        /// </summary>
        public string qd_code { get; set; }

        /// <summary>
        /// 线下渠道名
        /// </summary>
        public string qd_name { get; set; }


        /// <summary>
        /// 发货时间
        /// </summary>
        public DateTime? shipping_time_fh { get; set; }

        /// <summary>
        /// 淘宝平台订单号
        /// </summary>
        public string tbfx_id { get; set; }

        /// <summary>
        /// 拆分前的原始单号
        /// </summary>
        public string ori_deal_code { get; set; }

        /// <summary>
        /// 购买用户昵称
        /// </summary>
        public string user_name { get; set; }

        /// <summary>
        /// 收货入名
        /// </summary>
        public string receiver_name { get; set; }

        /// <summary>
        /// 收货地址
        /// </summary>
        public string receiver_address { get; set; }

        /// <summary>
        /// 收货固定电话号码
        /// </summary>
        public string receiver_tel { get; set; }

        /// <summary>
        /// 收货手机号码
        /// </summary>
        public string receiver_mobile { get; set; }


        /// <summary>
        /// 配送方式名
        /// </summary>
        public string shipping_name { get; set; }

        /// <summary>
        /// 卖家留言
        /// </summary>
        public string seller_msg { get; set; }

        /// <summary>
        /// 订单重量
        /// </summary>
        public string weigh { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        public DateTime? add_time { get; set; }

        /// <summary>
        /// 付款时间
        /// </summary>
        public DateTime? pay_time { get; set; }

        /// <summary>
        /// 明细
        /// </summary>
        public List<OrderListGetItemDetail> orderDetailGets { get; set; }
    }

    /// <summary>
    /// 订单明细
    /// </summary>
    public class OrderListGetItemDetail
    {
        /// <summary>
        /// 平台商品编码
        /// </summary>
        public string goods_sn { get; set; }

        /// <summary>
        /// 转码后sku
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public string goods_number { get; set; }

        /// <summary>
        /// 商品成交价
        /// </summary>
        public string goods_price { get; set; }

        /// <summary>
        /// 商品零售价
        /// </summary>
        public string shop_price { get; set; }

        /// <summary>
        /// 商品分享价
        /// </summary>
        public string share_price { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string barcode { get; set; }

        /// <summary>
        /// 颜色编码
        /// </summary>
        public string color_code { get; set; }

        /// <summary>
        /// 颜色名称
        /// </summary>
        public string color_name { get; set; }

        /// <summary>
        /// 尺寸编码
        /// </summary>
        public string size_code { get; set; }

        /// <summary>
        /// 尺寸名称
        /// </summary>
        public string size_name { get; set; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brand_name { get; set; }
    }
}
