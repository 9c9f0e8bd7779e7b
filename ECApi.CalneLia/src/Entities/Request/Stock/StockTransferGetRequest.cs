using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// A transfer query. The start and end of each time pair are meant to be set together.
    /// </summary>
    [Serializable]
    public class StockTransferGetRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets the method name and paging defaults.
        /// </summary>
        public StockTransferGetRequest()
        {
            // The service method for reading transfers.
            method = "gy.erp.stock.transfer.get";
            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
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
        /// 出库方修改时间--开始--必须同时使用
        /// </summary>
        public DateTime start_date { get; set; }

        /// <summary>
        /// 出库方修改时间--结束--必须同时使用
        /// </summary>
        public DateTime end_date { get; set; }

        /// <summary>
        /// 出库方制单时间开始--必须同时使用
        /// </summary>
        public DateTime start_create { get; set; }

        /// <summary>
        /// 出库方制单时间结束
        /// </summary>
        public DateTime end_create { get; set; }

        /// <summary>
        /// 出库方出库时间开始--必须同时使用
        /// </summary>
        public DateTime start_operation { get; set; }

        /// <summary>
        /// 出库方出库时间结束
        /// </summary>
        public DateTime end_operation { get; set; }

        /// <summary>
        /// 出库方仓库编号'
        /// </summary>
        public string warehouse_out { get; set; }

        /// <summary>
        /// 入库方仓库编号'
        /// </summary>
        public string warehouse_in { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 入库方操作状态'
        /// </summary>
        public int status_in { get; set; }

        /// <summary>
        /// 出库方操作状态'
        /// </summary>
        public int status_out { get; set; }
    }
}
