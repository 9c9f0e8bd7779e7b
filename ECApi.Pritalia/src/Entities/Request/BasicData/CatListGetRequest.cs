using System;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    /// <summary>
    /// Pages through categories, with the same window and page limits as the brand list.
    /// </summary>
    public class CatListGetRequest : ApiRequest
    {
        /// <summary>
        /// 可根据 类别修改时间进行拉取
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
        /// Fixed service type; the paging fields start at 0.
        /// </summary>
        public CatListGetRequest()
        {
            serviceType = "cat.list.get";
        }
    }
}
