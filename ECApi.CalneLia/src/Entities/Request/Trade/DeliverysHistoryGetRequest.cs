using System;

namespace ECApi.CalneLia.Entities.Request.Trade
{
    /// <summary>
    /// 获取发货单历史数据
    /// </summary>
    [Serializable]
    public class DeliverysHistoryGetRequest : GyJsonRequest
    {
        /// <summary>
        /// Same paging defaults as the live delivery query, but this one calls the history method.
        /// </summary>
        public DeliverysHistoryGetRequest()
        {

            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
            // This method name sends the query to the history data set, not the live one.
            method = "gy.erp.trade.deliverys.history.get";
            // -100 is the "all" value, so an unset print filter does not narrow the results.
            print = -100;
        }
        /// <summary>
        /// 当前页码
        /// </summary>
        public int page_no { get; set; }

        /// <summary>
        /// 输出最多条数 默认100 最大1000
        /// </summary>
        public int page_size { get; set; }

        /// <summary>
        /// 发货时间--开始--暂定查询该时间段数据.必须同时发货时间起止,才会影响S选择查询时间范围 S.都为空则发货时间范围不影响选择时间范围 
        /// </summary>
        public DateTime start_delivery_date { get; set; }

        /// <summary>
        /// 发货时间--结束
        /// </summary>
        public DateTime end_delivery_date { get; set; }



        /// <summary>
        /// 是否作废  1全部 0未作废 1作废
        /// </summary>
        public int del { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string code { get; set; }


        /// <summary>
        /// 仓库编号
        /// </summary>
        public string warehouse_code { get; set; }


        /// <summary>
        /// 店铺编号
        /// </summary>
        public string shop_code { get; set; }

        /// <summary>
        /// 外部订单号
        /// </summary>
        public string outer_code { get; set; }

        /// <summary>
        /// 是否打印 -100全部 1已打印 0未打印',
        /// </summary>
        public int print { get; set; }

        /// <summary>
        /// Starts at -100, the "all" value, so an unset scan filter does not narrow the results.
        /// </summary>
        int _scan = -100;
        /// <summary>
        /// 是否扫描 -100全部 1已扫描 0未扫描
        /// </summary>
        public int scan { get { return _scan; } set { _scan = value; } }

        /// <summary>
        /// Starts at -100 so an unset filter covers both shipped and unshipped records.
        /// </summary>
        int _delivery = -100;
        /// <summary>
        /// 是否发货 ,-100全部 1已发货 0未发货
        /// </summary>
        public int delivery { get { return _delivery; } set { _delivery = value; } }

        /// <summary>
        /// Starts at -100 so an unset filter covers both cash-on-delivery and prepaid records.
        /// </summary>
        int _cod = -100;
        /// <summary>
        /// 是否货到付款 -100全部 1是 0否
        /// </summary>
        public int cod { get { return _cod; } set { _cod = value; } }

        /// <summary>
        /// 收货人
        /// </summary>
        public string vip_name { get; set; }

        /// <summary>
        /// Starts at -100, the "all" value. "Not generated" is -1 in this filter.
        /// </summary>
        int _wms = -100;
        /// <summary>
        /// WMS是否生成运单号 -100全部 1已生成 -1未生成
        /// </summary>
        public int wms { get { return _wms; } set { _wms = value; } }

        /// <summary>
        /// 快递单号
        /// </summary>
        public string mail_no { get; set; }
    }
}
