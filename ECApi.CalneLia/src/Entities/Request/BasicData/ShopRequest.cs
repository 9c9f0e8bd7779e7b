using System;

namespace ECApi.CalneLia.Entities.Request.BasicData
{
    /// <summary>
    /// 获取店铺
    /// </summary>
    [Serializable]
    public class ShopRequest :GyJsonRequest
    {
        /// <summary>
        /// Queries shops by code or by modification time.
        /// </summary>
        public ShopRequest()
        {
            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
            // The service method for reading shops.
            method = "gy.erp.shop.get";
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
        /// 修改开始 时间变更就抓数据.不用分页 多次查询
        /// </summary>
        public DateTime modify_start_date { get; set; }

        /// <summary>
        /// 修改结束 时间变更就抓数据.不用分页 多次查询
        /// </summary>
        public DateTime modify_end_date { get; set; }

        /// <summary>
        /// 店铺编号
        /// </summary>
        public string code { get; set; }
    }
}
