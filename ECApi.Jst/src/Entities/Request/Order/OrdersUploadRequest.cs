using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Order
{
    /// <summary>
    /// 上传常规订单
    /// </summary>
    [Serializable]
    public class JushuitanOrdersUploadRequest : ApiRequest
    {
        /// <summary>
        /// The constructor pins the API method name and starts with an empty batch, so callers only
        /// add orders to NoNameData. Changing the method string sends the same payload to a
        /// different endpoint.
        /// </summary>
        public JushuitanOrdersUploadRequest()
        {
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "jushuitan.orders.upload";
            // Starts empty rather than null, so Add works at once. An empty list still serializes,
            // as a batch with no orders.
            NoNameData = new List<OrdersUploadItem>();
        }
        /// <summary>
        /// The whole batch of orders carried by one upload call.
        /// </summary>
        public List<OrdersUploadItem> NoNameData { get; set; }
    }

    /// <summary>
    /// 订单内容
    /// </summary>
    [Serializable]
    public class OrdersUploadItem
    {
        /// <summary>
        /// items starts as an empty list so order lines can be added directly. pay is not
        /// initialised and stays null unless it is set.
        /// </summary>
        public OrdersUploadItem()
        {
            // If no lines are added, the order goes out with an empty items array, not a missing
            // one.
            items = new List<OrdersUploadSkuItem>();
        }
        /// <summary>
        /// 店铺编号
        /// </summary>
        public int shop_id { get; set; }
        /// <summary>
        /// 外部订单号
        /// </summary>
        public string so_id { get; set; }
        /// <summary>
        ///  下单日期
        /// </summary>
        public string order_date { get; set; }
        /// <summary>
        ///  店铺状态
        /// </summary>
        public string shop_status { get; set; }
        /// <summary>
        ///  店铺买家账号
        /// </summary>
        public string shop_buyer_id { get; set; }
        /// <summary>
        /// 收件省
        /// </summary>
        public string receiver_state { get; set; }
        /// <summary>
        /// 收件市
        /// </summary>
        public string receiver_city { get; set; }
        /// <summary>
        /// 收件区
        /// </summary>
        public string receiver_district { get; set; }
        /// <summary>
        /// 收件地址
        /// </summary>
        public string receiver_address { get; set; }
        /// <summary>
        /// 收件人
        /// </summary>
        public string receiver_name { get; set; }
        /// <summary>
        /// 收件电话
        /// </summary>
        public string receiver_mobile { get; set; }
        /// <summary>
        /// 收件座机
        /// </summary>
        public string receiver_phone { get; set; }
        /// <summary>
        /// 发货日期
        /// </summary>
        public string send_date { get; set; }
        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal? pay_amount { get; set; }
        /// <summary>
        /// 邮费
        /// </summary>
        public decimal? freight { get; set; }
        /// <summary>
        /// 订单留言
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 订单修改时间
        /// </summary>
        public string shop_modified { get; set; }
        /// <summary>
        /// 订单锁定标签：0默认 1经销待审核 2支付待审核
        /// </summary>
        public int tag { get; set; }
        /// <summary>
        /// 卖家的旗标编号
        /// </summary>
        public int seller_flag { get; set; }
        /// <summary>
        ///    订单明细
        /// </summary>
        public List<OrdersUploadSkuItem> items { get; set; }
        /// <summary>
        ///  支付流水
        /// </summary>
        public OrdersUploadPayItem pay { get; set; }
    }

    /// <summary>
    /// 订单明细
    /// </summary>
    [Serializable]
    public class OrdersUploadSkuItem
    {
        /// <summary>
        /// 店铺sku编码
        /// </summary>
        public string shop_sku_id { get; set; }
        /// <summary>
        /// 聚水潭sku编码
        /// </summary>
        public string sku_id { get; set; }
        /// <summary>
        /// 聚水潭商品款式编码
        /// </summary>
        public string i_id { get; set; }
        /// <summary>
        /// 实际销售金额
        /// </summary>
        public decimal? amount { get; set; }
        /// <summary>
        /// 吊牌价
        /// </summary>
        public decimal? base_price { get; set; }
        /// <summary>
        /// 购买数量
        /// </summary>
        public int? qty { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 退款状态
        /// </summary>
        public string refund_status { get; set; }
        /// <summary>
        /// 已退货数量
        /// </summary>
        public int refund_qty { get; set; }
        /// <summary>
        /// 聚水潭原始单号唯一值
        /// </summary>
        public string outer_oi_id { get; set; }


    }
    /// <summary>
    /// 支付信息
    /// </summary>
    [Serializable]
    public class OrdersUploadPayItem
    {
        /// <summary>
        /// 支付平台订单号
        /// </summary>
        public string outer_pay_id { get; set; }
        /// <summary>
        /// 支付时间
        /// </summary>
        public string pay_date { get; set; }
        /// <summary>
        /// 支付方式:alipay:阿里,wxpay:微信
        /// </summary>
        public string payment { get; set; }
        /// <summary>
        /// 卖家支付帐号
        /// </summary>
        public string seller_account { get; set; }
        /// <summary>
        /// 买家支付帐号
        /// </summary>
        public string buyer_account { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal? amount { get; set; }

    }
}
