namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 保本盘點單查詢
    /// </summary>
    public class StockCountOrderBreaKevenGetRequest : GyJsonRequest
    {
        /// <summary>
        /// Queries break-even stock counts by code. Paging is set up front.
        /// </summary>
        public StockCountOrderBreaKevenGetRequest()
        {
            // A separate method from the general stock count order query.
            method = "gy.erp.stock.count.order.breakeven.get";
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
        /// 盘点单号 code，盘点单号
        /// </summary>
        public string code { get; set; }

    }
}
