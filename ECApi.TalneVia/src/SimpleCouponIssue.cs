/*
 * JSON contracts for issuing coupons. The request names a partner, an activity and an order, and
 * lists CouponItem ranges, each with a couponCode, start and end codes and a qty, plus transQty,
 * transTime and sign. The response returns ver, activeId, message and statusCode.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ECApi.TalneVia.Entities
{
    [Serializable]
    public class SimpleCouponIssueJsonRequest
    {
        public int ver { get; set; }
        public string partnerId { get; set; }
        public string activeId { get; set; }
        public string orderId { get; set; }
        public List<CouponItem> coupons { get; set; }
        /// <summary>
        /// Set on its own; nothing in these classes sums the CouponItem qty values into it.
        /// </summary>
        public int transQty { get; set; }
        public string transTime { get; set; }
        public string sign { get; set; }
    }

    public class CouponItem
    {
        public String couponCode { get; set; }
        public String startCode { get; set; }
        public String endCode { get; set; }
        public int qty { get; set; }
    }


    [Serializable]
    public class SimpleCouponIssueJsonResponse : TalneViaResponse
    {
        public int ver { get; set; }
        public int activeId { get; set; }
        public string message { get; set; }
        public string statusCode { get; set; }
    }
}
