using System;

namespace ECApi.CalneLia.Entities.Request.Trade
{
    /// <summary>
    /// 获取退货单数据
    /// </summary>
    public class TradeReturnRequest : GyJsonRequest
    {

        /// <summary>
        /// Paging defaults for the return query. agree is the only filter that starts at the "all"
        /// value.
        /// </summary>
        public TradeReturnRequest()
        {
            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
            // The service method for reading returns.
            method = "gy.erp.trade.return.get";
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
        /// 创建时间-开始 与结束时间判断的时候以秒为单位
        /// </summary>
        public DateTime start_create { get; set; }

        /// <summary>
        /// 创建时间-结束
        /// </summary>
        public DateTime end_create { get; set; }

        /// <summary>
        /// 买家退回时间开始 不用分页 多次查询
        /// </summary>
        public DateTime in_begin_time { get; set; }

        /// <summary>
        /// 买家退回时间结束
        /// </summary>
        public DateTime in_end_time { get; set; }

        /// <summary>
        /// 店铺简称
        /// </summary>
        public string shop_code { get; set; }

        /// <summary>
        /// 平台编码,其值列表为平台代码获取接口返回的code的值
        /// </summary>
        public string platform_code { get; set; }

        /// <summary>
        /// 退换类型
        /// </summary>
        public string return_type { get; set; }

        /// <summary>
        /// 快递单号
        /// </summary>
        public string express_no { get; set; }

        /// <summary>
        /// 收货人
        /// </summary>
        public string vip_name { get; set; }

        /// <summary>
        /// Starts at -100 so an unset filter returns both agreed and refused returns. By contrast,
        /// receive, cancel and no_parcel start at 0 unless they are set.
        /// </summary>
        int _agree = -100;
        /// <summary>
        /// 店铺建议是否同意退货 -100全部 1同意 0拒绝
        /// </summary>
        public int agree { get { return _agree; } set { _agree = value; } }

        /// <summary>
        /// 是否接收请求 -100全部 1接受 0拒绝
        /// </summary>
        public int receive { get; set; }


        /// <summary>
        /// 是否关闭(作废) -100全部 1是 0否
        /// </summary>
        public int cancel { get; set; }

        /// <summary>
        /// 是否未走包裹 -100全部 1是 0否
        /// </summary>
        public int no_parcel { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string receiver_mobile { get; set; }

        /// <summary>
        /// 收件人
        /// </summary>
        public string receiver_name { get; set; }

        /// <summary>
        /// 收件人座机
        /// </summary>
        public string receiver_phone { get; set; }

        /// <summary>
        /// 收件仓库编号
        /// </summary>
        public string warehousein_code { get; set; }

        /// <summary>
        /// 出库仓库编码
        /// </summary>
        public string warehouseout_code { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string code { get; set; }
    }
}
