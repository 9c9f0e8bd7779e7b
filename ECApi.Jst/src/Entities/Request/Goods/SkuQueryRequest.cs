/*
 * Paged SKU query request that can filter by a SKU id string or a nullable modification-time
 * window, with defaults set by the constructor.
 */
using System;

namespace ECApi.Jst.Entities.Request.Goods
{
    /// <summary>
    /// 查询SKU信息(商品)
    /// </summary>
    [Serializable]
    public class SkuQueryRequest : ApiRequest
    {
        public SkuQueryRequest()
        {
            page_index = 1;
            page_size = 30;
            method = "sku.query";
        }
        /// <summary>
        /// SKU编码
        /// </summary>
        public string sku_ids { get; set; }

        /// <summary>
        /// The paging fields are non-nullable ints, so they keep 1 and 30 until overwritten, while
        /// both time bounds stay null unless set.
        /// </summary>
        public int page_index { get; set; }

        public int page_size { get; set; }

        /// <summary>
        /// DateTime类型，传2018-01-02 12:12:12
        /// </summary>
        public DateTime? modified_begin { get; set; }

        /// <summary>
        /// DateTime类型，传2018-01-02 12:12:12
        /// </summary>
        public DateTime? modified_end { get; set; }
    }
}
