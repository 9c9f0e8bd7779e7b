using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// A stock query by modification time and warehouse. Results come back in NewStockGetResponse.
    /// </summary>
    [Serializable]
    public class NewStockGetRequest : GyJsonRequest
    {

        /// <summary>
        /// Sets the method name and paging defaults.
        /// </summary>
        public NewStockGetRequest()
        {
            // This method is the one whose reply NewStockGetResponse models.
            method = "gy.erp.new.stock.get";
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
        /// 修改时间--开始--必须同时使用
        /// </summary>
        public DateTime start_date { get; set; }

        /// <summary>
        /// 修改时间--结束“
        /// </summary>
        public DateTime end_date { get; set; }

        /// <summary>
        /// 仓库编码
        /// </summary>
        public string warehouse_code { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        public string item_code { get; set; }

    }
}
