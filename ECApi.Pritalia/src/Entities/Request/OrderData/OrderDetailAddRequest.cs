using System;
using System.Collections.Generic;

namespace ECApi.Pritalia.Entities.Request.OrderData
{
    /// <summary>
    /// Adds orders. With no ApiData override, total and data travel as properties of the request.
    /// </summary>
    public class OrderDetailAddRequest : ApiRequest
    {
        public OrderDetailAddRequest()
        {
            serviceType = "order.detail.add";
        }

        /// <summary>
        /// 订单总数量
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// 订单信息
        /// </summary>
        public List<OrderItem> data { get; set; }
    }

    /// <summary>
    /// One order. Money fields are strings, so the caller controls their formatting, e.g. "12.50".
    /// </summary>
    public class OrderItem
    {

        /// <summary>
        /// 下单时间 (Y-m-d H:i:s)
        /// </summary>
        public DateTime? add_time { get; set; }

        /// <summary>
        /// 付款时间 (Y-m-d H:i:s)
        /// </summary>
        public DateTime? pay_time { get; set; }

        /// <summary>
        /// 外部订单编号
        /// </summary>
        public string order_sn { get; set; }

        /// <summary>
        /// 导购商城店铺编码
        /// </summary>
        public string sd_code { get; set; }

        /// <summary>
        /// 订单状态 0 不处理 1 有效 2 无效,默认为0 
        /// </summary>
        public int order_status { get; set; }

        /// <summary>
        /// 付款状态 0 待付款 1 已经付款 默认为0 
        /// </summary>
        public int pay_status { get; set; }

        /// <summary>
        /// 收件人
        /// </summary>
        public string consignee { get; set; }

        /// <summary>
        /// 省份
        /// </summary>
        public string province_name { get; set; }

        /// <summary>
        /// 城市
        /// </summary>
        public string city_name { get; set; }

        /// <summary>
        /// 区域名称
        /// </summary>
        public string district_name { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// 会员名称
        /// </summary>
        public string user_name { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string email { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string mobile { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string tel { get; set; }

        /// <summary>
        /// 邮政编码
        /// </summary>
        public string zipcode { get; set; }


        /// <summary>
        /// 店铺编号
        /// </summary>
        public string pos_code { get; set; }



        /// <summary>
        /// 必填,销售店铺
        /// </summary>
        public string saleShopCode { get; set; }

        /// <summary>
        /// 必填,销售员工编号
        /// </summary>
        public string salerEmployeeNo { get; set; }

        /// <summary>
        /// 支付方式编码
        /// </summary>
        public string pay_code { get; set; }

        /// <summary>
        /// A string; the shown code does not check it.
        /// </summary>
        public string vip_no { get; set; }

        /// <summary>
        /// 配送方式编码
        /// </summary>
        public string shipping_code { get; set; }

        /// <summary>
        /// 配送费用
        /// </summary>
        public string shipping_fee { get; set; }

        /// <summary>
        /// 订单应付金额
        /// </summary>
        public string order_amount { get; set; }

        /// <summary>
        /// 支付总额
        /// </summary>
        public string payment { get; set; }

        /// <summary>
        /// 买家联系电话
        /// </summary>
        public string receiver_tel { get; set; }

        /// <summary>
        /// 收货地址邮编
        /// </summary>
        public int receiver_zip { get; set; }

        /// <summary>
        /// Passed as given.
        /// </summary>
        public string os_user_id { get; set; }

        /// <summary>
        /// 是否赠品，0 否，1 是
        /// </summary>
        public int is_gift { get; set; }

        /// <summary>
        /// 订单项
        /// </summary>

        public List<OrderDetailItem> items { get; set; }


    }

    /// <summary>
    /// Order line. The prices are strings; goods_number and is_gift are ints.
    /// </summary>
    public class OrderDetailItem
    {
        /// <summary>
        /// 查询获得的商品SKU码
        /// </summary>
        public string sku_sn { get; set; }

        /// <summary>
        /// 商品单价
        /// </summary>
        public string goods_price { get; set; }

        /// <summary>
        /// 交易价格
        /// </summary>
        public string transaction_price { get; set; }

        /// <summary>
        /// 商品优惠金额
        /// </summary>
        public string discount { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        public int goods_number { get; set; }

        /// <summary>
        /// 是否赠品，0 否，1 是
        /// </summary>
        public int is_gift { get; set; }
    }
}
