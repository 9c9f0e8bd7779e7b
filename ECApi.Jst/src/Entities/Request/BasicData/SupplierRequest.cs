using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.BasicData
{
    /// <summary>
    /// 批量查询供应商
    /// </summary>
    [Serializable]
    public class SupplierRequest : ApiRequest
    {
        /// <summary>
        /// Defaults to page 1 with 30 rows. The codes list and the date range stay null unless the
        /// caller sets them.
        /// </summary>
        public SupplierRequest()
        {
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "supplier.query";
            // Pages are numbered from 1.
            page_index = 1;
            // Default of 30 rows per page.
            page_size = 30;
        }
        /// <summary>
        /// 供应商编码
        /// </summary>
        public List<string> supplier_codes { get; set; }
        /// <summary>
        /// 第几页
        /// </summary>
        public int page_index { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        public int page_size { get; set; }
        /// <summary>
        /// 修改时间起始 (当 supplier_code 为空时使用)
        /// </summary>
        public DateTime? modified_begin { get; set; }
        /// <summary>
        /// 修改时间结束 (当 supplier_code 为空时使用)
        /// </summary>
        public DateTime? modified_end { get; set; }
    }
}
