/*
 * A dispatch record with its lines; ddate stays a string, so the date keeps whatever text the
 * reply sends.
 */
using System;
using System.Collections.Generic;

namespace ECApi.YonYou.Entities.Response
{
    /// <summary>
    /// 发货单：cdlcode 为来源配货单号，dtllist 为明细
    /// </summary>
    [Serializable]
    public class GetDispatchlistResponse : YouYouResultBase<GetDispatchlistResponse>
    {
        public string id { get; set; }
        public string cdlcode { get; set; }
        public string ccuscode { get; set; }
        public string cstcode { get; set; }
        public string ddate { get; set; }
        /// <summary>
        /// BranchId is a plain long, so it reads as 0 when the reply lacks it.
        /// </summary>
        public long BranchId { get; set; }
        public List<GetDispatchlistDetail> dtllist { get; set; }
    }

    /// <summary>
    /// One line of a dispatch record; its decimal quantities read as 0 when the reply leaves them
    /// out.
    /// </summary>
    [Serializable]
    public class GetDispatchlistDetail
    {
        public string cinvcode { get; set; }
        public string cwhcode { get; set; }
        public string citemcode { get; set; }
        public decimal fOutQuantity { get; set; }
        public decimal iquantity { get; set; }
        public decimal iquotedprice { get; set; }
    }
}
