using System;

namespace ECApi.CalneLia.Entities.Request.BasicData
{
    /// <summary>
    /// 获取供应商
    /// </summary>
    [Serializable]
    public class SupplierRequest:GyJsonRequest
    {
        /// <summary>
        /// Queries suppliers by code or by time range.
        /// </summary>
        public SupplierRequest()
        {
            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
            // The service method for reading suppliers.
            method = "gy.erp.supplier.get";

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
        /// 创建时间开始 时间变更就抓数据.不用分页 多次查询
        /// </summary>
        public DateTime start_date { get; set; }

        /// <summary>
        /// 创建时间结束 时间变更就抓数据.不用分页 多次查询
        /// </summary>
        public DateTime end_date { get; set; }
        /// <summary>
        /// 供应商编码
        /// </summary>
        public string code { get; set; }
    }
}
