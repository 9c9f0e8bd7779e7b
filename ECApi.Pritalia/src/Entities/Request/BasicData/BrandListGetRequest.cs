using System;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    /// <summary>
    /// Pages through brands. Per the comments, the window is limited to 24 hours and a page to 1000
    /// rows.
    /// </summary>
    public class BrandListGetRequest : ApiRequest
    {
        /// <summary>
        /// 可根据 品牌修改时间进行拉取
        /// </summary>
        public DateTime? startModified { get; set; }

        /// <summary>
        /// 答题时间不能同时超过24小时
        /// </summary>
        public DateTime? endModified { get; set; }

        /// <summary>
        /// 默认1，每次最多拉取1000条
        /// </summary>
        public int pageNo { get; set; }

        /// <summary>
        /// 每页条数，默认25，每次最多拉取1000条
        /// </summary>
        public int pageSize { get; set; }

        /// <summary>
        /// pageNo and pageSize stay 0 unless they are set.
        /// </summary>
        public BrandListGetRequest()
        {
            serviceType = "brand.list.get";
        }
    }
}
