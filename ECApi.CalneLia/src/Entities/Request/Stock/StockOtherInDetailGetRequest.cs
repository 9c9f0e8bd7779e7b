using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 获取其他入库单
    /// </summary>
    [Serializable]
    public class StockOtherInDetailGetRequest : GyJsonRequest
    {
        /// <summary>
        /// Reads the lines of one other-in order, picked by code.
        /// </summary>
        public StockOtherInDetailGetRequest()
        {

            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
            // The detail method, as opposed to the order header method in StockOtherInGetRequest.
            method = "gy.erp.stock.other.in.order.detail.get";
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
        /// 编码
        /// </summary>
        public string code { get; set; }


    }
}
