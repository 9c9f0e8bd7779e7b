using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 获取其他出库单
    /// </summary>
    [Serializable]
    public class StockOtherOutGetRequest : GyJsonRequest
    {
        /// <summary>
        /// Reads other-out order headers. date_type, approve and status default to 0, which is not
        /// among their listed values.
        /// </summary>
        public StockOtherOutGetRequest()
        {

            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
            // The header method for other-out orders.
            method = "gy.erp.stock.other.out.order.get";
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
        /// 时间查询开始日期
        /// </summary>
        public DateTime start_date { get; set; }

        /// <summary>
        /// 时间查询结束日期
        /// </summary>
        public DateTime end_date { get; set; }

        /// <summary>
        /// 时间类型：-1全部，1创建时间，2确认时间
        /// </summary>
        public int date_type { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string code { get; set; }



        /// <summary>
        /// 审核状态:1未提交审核，2已提交审核，3已审核
        /// </summary>
        public int approve { get; set; }

        /// <summary>
        /// 业务状态:1未处理，2客服退单中，3仓库收货中，4已确认
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// 是否查询已作废，true查询已作废，false不查询已作废
        /// </summary>
        public bool del { get; set; }

        /// <summary>
        /// 仓库代码
        /// </summary>
        public string warehouse_code { get; set; }

    }
}
