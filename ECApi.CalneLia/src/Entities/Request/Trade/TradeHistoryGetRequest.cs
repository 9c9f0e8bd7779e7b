using System;

namespace ECApi.CalneLia.Entities.Request.Trade
{
    /// <summary>
    /// 获取订单数据
    /// </summary>
    [Serializable]
    public class TradeHistoryGetRequest : GyJsonRequest
    {
        /// <summary>
        /// Same fields and defaults as TradeGetRequest, but this one queries history orders.
        /// </summary>
        public TradeHistoryGetRequest()
        {
            // Paging starts at page 1.
            page_no = 1;
            // 100 is both the default and the documented maximum page size.
            page_size = 100;
            // This method name sends the query to the history order set.
            method = "gy.erp.trade.history.get";
        }
        /// <summary>
        /// 当前页码
        /// </summary>
        public int page_no { get; set; }

        /// <summary>
        /// 最多条数 默认100 最多100
        /// </summary>
        public int page_size { get; set; }

        /// <summary>
        /// 查询时间为:开始时间 暂无查询范围。 时间范围：（date_type 值列表）如开始时间为2014-12-31，结束时间为2015-01-01，juhuasuan时间类型开始juhuasuan时间为Q.。date_type为-3序列预约订单时间开始为T.一日往前,date_type为WMS出库时间开始为U+T日期
        /// </summary>
        public DateTime start_date { get; set; }

        /// <summary>
        /// 结束时间 2016-04-11 00:00:00
        /// </summary>
        public DateTime end_date { get; set; }

        /// <summary>
        /// 查询时间类型 -1订单创建时间 -2修改时间 1juhuasuan时间 -3序列预约订单时间 2WMS出库时间',
        /// </summary>
        public int date_type { get; set; }

        /// <summary>
        /// 订单状态 1sys_dict订单状态 item是添加订单
        /// </summary>
        public string order_state { get; set; }

        /// <summary>
        /// 仓库代码
        /// </summary>
        public string warehouse_code { get; set; }

        /// <summary>
        /// 店铺代码 
        /// </summary>
        public string shop_code { get; set; }

        /// <summary>
        /// 收货人
        /// </summary>
        public string vip_name { get; set; }

        /// <summary>
        /// 平台编码,其值列表为平台代码获取接口返回的code的值
        /// </summary>
        public string platform_code { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string receiver_mobile { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string code { get; set; }
    }
}
