using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Purchase
{
    /// <summary>
    /// A page of purchase receipts. The datas property hides the untyped datas on the base class.
    /// </summary>
    [Serializable()]
    public class PurchaseInQueryResponse : ApiResult
    {
        /// <summary>
        /// 即将请求第几页(小于等于0 则设为 1)
        /// </summary>
        public int page_index { get; set; }

        /// <summary>
        /// 每页条数(小于等于0 则设为 30)最大 50
        /// </summary>
        public int page_size { get; set; }

        /// <summary>
        /// 有无下一页(true/false)
        /// </summary>
        public bool has_next { get; set; }

        /// <summary>
        /// 数据列表
        /// </summary>
        public List<PurchaseInQueryResponseItem> datas { get; set; }
    }

}
