using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Goods
{
    /// <summary>
    /// 类别获取(增量)
    /// </summary>
    [Serializable]
    public class CategoryQueryRequest : ApiRequest
    {
        /// <summary>
        /// Only the method name is set here. page_index and page_size stay at 0 unless the caller
        /// sets them, unlike the order queries that default to 1 and 30.
        /// </summary>
        public CategoryQueryRequest()
        {
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "category.query";
        }
        /// <summary>
        /// 类别编号
        /// </summary>
        public List<string> c_ids { get; set; }
        /// <summary>
        /// 父类路径 ["饰品","项链"]
        /// </summary>
        public List<string> parent_c_ids { get; set; }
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
