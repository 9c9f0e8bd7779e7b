/*
 * A query for "order.detail.get". It takes a nullable modification-time window and optional
 * filters by shop code (sd_code) and external order number.
 */
using System;

namespace ECApi.Pritalia.Entities.Request.OrderData
{
    public class OrderDetailGetRequest : ApiRequest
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
        /// 可根据导购商城店铺编号进行过滤返回
        /// </summary>
        public string sd_code { get; set; }

        /// <summary>
        /// 外部订单编号
        /// </summary>
        public string order_sn { get; set; }

        /// <summary>
        /// The constructor only fixes serviceType, so every filter starts out null.
        /// </summary>
        public OrderDetailGetRequest()
        {
            serviceType = "order.detail.get";
        }
    }
}
