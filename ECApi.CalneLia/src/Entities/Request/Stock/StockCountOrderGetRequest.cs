using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 查询盘点单
    /// </summary>
    public class StockCountOrderGetRequest : GyJsonRequest
    {
        /// <summary>
        /// Queries stock count orders by time range or code.
        /// </summary>
        public StockCountOrderGetRequest()
        {
            // The general stock count order method.
            method = "gy.erp.stock.count.order.get";
            // Paging starts at page 1.
            page_no = 1;
            // 100 is both the default and the documented maximum page size.
            page_size = 100;

        }
        /// <summary>
        /// 页数，默认1
        /// </summary>
        public int page_no { get; set; }

        /// <summary>
        /// 每页条数，默认100，最大100
        /// </summary>
        public int page_size { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime start_date { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime end_date { get; set; }



        /// <summary>
        /// 盘点单号 code，盘点单号
        /// </summary>
        public string code { get; set; }


    }
}
