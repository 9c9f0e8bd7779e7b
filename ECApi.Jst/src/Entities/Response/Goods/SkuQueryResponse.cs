using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Goods
{
    /// <summary>
    /// One page of SKU results, using the same JstSku type as the item query.
    /// </summary>
    [Serializable]
    public class SkuQueryResponse : ApiResult
    {
        public bool issuccess { get; set; }
        public int page_index { get; set; }
        public int page_size { get; set; }
        public bool has_next { get; set; }
        public List<JstSku> datas { get; set; }
    }
}
