using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Stock
{
    /// <summary>
    /// 调拨单查询
    /// </summary>
    [Serializable]
    public class AllocateQueryRequest : ApiRequest
    {
        /// <summary>
        /// Defaults of page 1 with 30 rows; the method string selects the service endpoint and must
        /// match it exactly.
        /// </summary>
        public AllocateQueryRequest() 
        {
            page_index = 1;
            page_size = 30;
            method = "allocate.query";
        }
        /// <summary>
        /// 外部单号集合。
        /// </summary>
        public List<string> so_ids { get; set; }

        /// <summary>
        /// 第几页。
        /// </summary>
        public int page_index { get; set; }

        /// <summary>
        /// 每页几条数据
        /// </summary>
        public int page_size { get; set; }

        /// <summary>
        /// 修改起始时间
        /// </summary>
        public DateTime? modified_begin { get; set; }

        /// <summary>
        /// 修改结束时间
        /// </summary>
        public DateTime? modified_end { get; set; }

    }
}
