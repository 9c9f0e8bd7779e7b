using System;

namespace ECApi.CalneLia.Entities.Request.Goods
{
    /// <summary>
    /// 商品获取请求试卷
    /// </summary>
    [Serializable]
    public class GoodsGetRequest:GyJsonRequest
    {
        /// <summary>
        /// Queries items by code or by modification time.
        /// </summary>
        public GoodsGetRequest()
        {
            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
            // The service method for reading items.
            method = "gy.erp.items.get";

        }
        /// <summary>
        /// 编码
        /// </summary>
        public string code { get; set; }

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
    }
}
