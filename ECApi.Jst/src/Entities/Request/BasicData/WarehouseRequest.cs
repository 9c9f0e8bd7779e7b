/*
 * Paged partner-warehouse query request with no filter fields of its own.
 */
using System;

namespace ECApi.Jst.Entities.Request.BasicData
{
    /// <summary>
    /// 批量查询合作仓
    /// </summary>
    [Serializable]
    public class WarehouseRequest : ApiRequest
    {
        public WarehouseRequest()
        {
            method = "wms.partner.query";
            // The constructor fills in page 1 and 30 rows, which stay unless a caller overwrites
            // them.
            page_index = 1;
            page_size = 30;
        }
        /// <summary>
        /// 第几页
        /// </summary>
        public int page_index { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        public int page_size { get; set; }

    }
}
