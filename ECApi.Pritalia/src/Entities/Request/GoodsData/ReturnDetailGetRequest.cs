/*
 * Holds the query parameters for "return.detail.get". They are an optional modification-time
 * window, paging given as long values, and optional filters by refund deal code, outer code,
 * return order number, status, Lylx and o2o.
 */
using System;

namespace ECApi.Pritalia.Entities.Request.GoodsData
{
    public class ReturnDetailGetRequest : ApiRequest
    {
        /// <summary>
        /// 起始时间
        /// </summary>
        public DateTime? startModified { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? endModified { get; set; }

        /// <summary>
        /// 1
        /// </summary>
        public long pageNo { get; set; }

        /// <summary>
        /// 500
        /// </summary>
        public long pageSize { get; set; }
        public string refund_deal_code { get; set; }
        public string outer_code { get; set; }
        public string return_order_sn { get; set; }
        /// <summary>
        /// This filter is nullable, so leaving it unset stays distinct from a status of 0.
        /// </summary>
        public int ?return_order_status { get; set; }
        public int ?Lylx { get; set; }
        public int? o2o { get; set; }

        public ReturnDetailGetRequest()
        {
            serviceType = "return.detail.get";
        }
    }
}
