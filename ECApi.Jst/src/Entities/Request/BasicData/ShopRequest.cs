/*
 * Paged shop query request: construction sets the method name and default paging, and an optional
 * list of shop nicknames stays null unless a caller sets it.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.BasicData
{
    /// <summary>
    /// 批量查询店铺信息
    /// </summary>
    [Serializable]
    public class ShopRequest : ApiRequest
    {
        public ShopRequest()
        {
            method = "shops.query";
            // Caller values set after construction replace these defaults of page 1 and 30 rows.
            page_index = 1;
            page_size = 30;
        }
        /// <summary>
        /// 第几页
        /// </summary>
        public int page_index { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        public int page_size { get; set; }
        /// <summary>
        /// 店铺昵称列表
        /// </summary>
        public List<string> nicks { get; set; }
    }
}
