/*
 * Query for "pfxhd.list.get" with the same filters as the pfthd query, plus pageSize and pageNo.
 * Both are plain ints, so they serialize as 0 when not set.
 */
namespace ECApi.Pritalia.Entities.Request.StockData
{
    using ECApi.Base;
    using ECApi.Pritalia.Entities.Response;
    using ComradeSoft.Common;
    using System;

    public class PfxhdListGetRequest : ApiRequest
    {
        public PfxhdListGetRequest()
        {
            base.serviceType = "pfxhd.list.get";
        }

        public string djbh { get; set; }

        public DateTime? rq_start { get; set; }

        public DateTime? rq_end { get; set; }

        public string qd_code { get; set; }

        public string kh_code { get; set; }

        public int pageSize { get; set; }

        public int pageNo { get; set; }

    }
}
