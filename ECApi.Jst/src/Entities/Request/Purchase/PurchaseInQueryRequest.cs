/*
 * A paged query for purchasein.query, filtered by a list of po_ids and an optional window of
 * modification times.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Purchase
{
    [Serializable]
    public class PurchaseInQueryRequest : ApiRequest
    {
        /// <summary>
        /// The defaults ask for page 1 of 30 rows. po_ids and both nullable dates start null, so no
        /// filter is set until the caller assigns one; to read the next page, raise page_index and
        /// keep the other values.
        /// </summary>
        public PurchaseInQueryRequest()
        {
            page_index = 1;
            page_size = 30;
            method = "purchasein.query";
        }
        /// <summary>
        /// 外部单号集合。
        /// </summary>
        public List<string> po_ids { get; set; }  

        /// <summary>
        /// 第几页。
        /// </summary>
        public int page_index { get; set; }
        
        /// <summary>
        /// 每页几条数据
        /// </summary>
        public int page_size { get; set; }
        
        /// <summary>
        /// 修改起始时间
        /// </summary>
        public DateTime? modified_begin { get; set; }

        /// <summary>
        /// 修改结束时间
        /// </summary>
        public DateTime? modified_end { get; set; }
    }
}
