/*
 * A paged query for "return_list_get" over a nullable modification-time window. It has optional
 * filters by refund deal code, outer code, return order number, status, and the Lylx and o2o
 * values, plus a Fields string.
 */
using System;

namespace ECApi.Pritalia.Entities.Request.OrderData
{
    public class ReturnListGetRequest : ApiRequest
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

        /// <summary>
        /// - 根据订单号进行查询
        /// </summary>
        public string outer_code { get; set; }

        /// <summary>
        /// - 根据订单号进行查询
        /// </summary>
        public string return_order_sn { get; set; }

        /// <summary>
        /// This filter is nullable, so an omitted status stays null instead of becoming 0.
        /// </summary>
        public int ?return_order_status { get; set; }

        public string Fields { get; set; }
        public int ?Lylx { get; set; }
        public int? o2o { get; set; }
        public ReturnListGetRequest()
        {
            serviceType = "return_list_get";
        }
    }
}
