using System;

namespace ECApi.CalneLia.Entities.Request.Trade
{
    /// <summary>
    /// 获取发货单数据
    /// </summary>
    [Serializable]
    public class DeliverysGetRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets paging defaults and the service method name. Callers only need to set the filters
        /// they use.
        /// </summary>
        public DeliverysGetRequest()
        {
            // Pages start at 1. Paging through results means raising page_no while the other
            // filters stay the same.
            page_no = 1;
            // The property comment gives 1000 as the largest page size, so larger values are
            // outside the documented range.
            page_size = 100;
            // This name picks the service method. The class name does not affect which method is
            // called.
            method="gy.erp.trade.deliverys.get";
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
        /// 修改时间--开始--与结束时间判断的时候以秒为单位.  查询时间范围使用D修改时间,查询范围为:修改时间
        /// </summary>
        public DateTime start_date { get; set; }

        /// <summary>
        /// 修改时间--结束--与结束时间判断的时候以秒为单位.
        /// </summary>
        public DateTime end_date { get; set; }

        /// <summary>
        /// 发货时间--开始--暂定查询该时间段数据.必须同时发货时间起止,才会影响S选择查询时间范围 S.都为空则发货时间范围不影响选择时间范围 
        /// </summary>
        public DateTime start_delivery_date { get; set; }

        /// <summary>
        /// 发货时间--结束
        /// </summary>
        public DateTime end_delivery_date { get; set; }

        /// <summary>
        /// 该两字段必须同时使用。修改时间 修改时间用时间变更就抓数据.不用分页 多次查询
        /// </summary>
        public DateTime start_modify_date { get; set; }

        /// <summary>
        /// 该两字段必须同时使用。修改时间
        /// </summary>
        public DateTime end_modify_date { get; set; }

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
        /// The backing field starts at -100, the "all" value. An unset request therefore puts no
        /// filter on print state. The int default of 0 would mean "not printed".
        /// </summary>
        int _print = -100;
        /// <summary>
        /// 是否打印 -100全部 1已打印 0未打印',
        /// </summary>
        public int print { get { return _print; } set { _print = value; } }

        /// <summary>
        /// Starts at -100 so an unset scan filter means all records, not 0 ("not scanned").
        /// </summary>
        int _scan = -100;
        /// <summary>
        /// 是否扫描 -100全部 1已扫描 0未扫描
        /// </summary>
        public int scan { get { return _scan; } set { _scan = value; } }

        /// <summary>
        /// Starts at -100 so an unset filter covers both shipped and unshipped records. A value of
        /// 0 would mean unshipped only.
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
        /// Starts at -100, the "all" value. Note that "not generated" is -1 here, not 0 as in the
        /// other flags.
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
