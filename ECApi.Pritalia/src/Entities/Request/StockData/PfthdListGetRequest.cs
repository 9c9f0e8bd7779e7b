/*
 * Query for "pfthd.list.get". It filters by djbh, a nullable rq_start/rq_end range, qd_code and
 * kh_code, and has no paging fields. The base ApiData serializes these properties.
 */
namespace ECApi.Pritalia.Entities.Request.StockData
{
    using ECApi.Base;
    using ECApi.Pritalia.Entities.Response;
    using ComradeSoft.Common;
    using System;

    public class PfthdListGetRequest : ApiRequest
    {
        public PfthdListGetRequest()
        {
            base.serviceType = "pfthd.list.get";
        }

        public string djbh { get; set; }

        public DateTime? rq_start { get; set; }

        public DateTime? rq_end { get; set; }

        public string qd_code { get; set; }

        public string kh_code { get; set; }
    }
}
