using System;

namespace ECApi.Pritalia.Entities.Request.GoodsData
{
    /// <summary>
    /// Pages through goods. Per the comments, one page holds up to 1000 rows and the time window
    /// must stay within 24 hours.
    /// </summary>
    public class GoodsListGetRequest : ApiRequest
    {
        /// <summary>
        /// 可根据 产品修改时间进行拉取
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
        /// 货号
        /// </summary>
        public string goodsSn { get; set; }

        /// <summary>
        /// pageNo and pageSize are ints that start at 0 unless they are set; the documented
        /// defaults are 1 and 25.
        /// </summary>
        public GoodsListGetRequest()
        {
            serviceType = "goods.list.get";
        }
    }
}
