using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Goods
{
    /// <summary>
    /// 查询商品信息
    /// </summary>
    [Serializable]
    public class MallItemQueryRequest : ApiRequest
    {
        /// <summary>
        /// Only the method name is set here. page_index and page_size stay at 0 unless the caller
        /// sets them.
        /// </summary>
        public MallItemQueryRequest()
        {
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "mall.item.query";
        }
        /// <summary>
        /// 商品款式编码 集合
        /// </summary>
        public List<string> i_ids { get; set; }
        /// <summary>
        /// 修改时间起始
        /// </summary>
        public DateTime? modified_begin { get; set; }
        /// <summary>
        /// 修改时间截至
        /// </summary>
        public DateTime? modified_end { get; set; }
        /// <summary>
        /// 页数
        /// </summary>
        public int page_index { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        public int page_size { get; set; }
    }
}
