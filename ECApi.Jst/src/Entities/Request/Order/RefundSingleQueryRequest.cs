using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Order
{
    /// <summary>
    /// 批量查询售后单
    /// </summary>
    public class RefundSingleQueryRequest : ApiRequest
    {
        /// <summary>
        /// Paging defaults to page 1 with 30 rows. so_ids, shop_buyer_ids and the date range all
        /// stay null unless the caller sets them.
        /// </summary>
        public RefundSingleQueryRequest()
        {
            // Pages are numbered from 1.
            page_index = 1;
            // Default of 30 rows per page.
            page_size = 30;
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "refund.single.query";
        }
        /// <summary>
        /// 原始单号集合(优先 (O 开头) 内部单号集合 可以传数组 之后可能不用)
        /// </summary>
        public List<string> so_ids { get; set; }
        /// <summary>
        /// 聚水潭平台客户主键集合
        /// </summary>
        public List<string> shop_buyer_ids { get; set; }
        /// <summary>
        /// 店铺编号
        /// </summary>
        public string shop_id { get; set; }
       
        /// <summary>
        /// 第几页
        /// </summary>
        public int page_index { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        public int page_size { get; set; }
        /// <summary>
        /// 修改时间起始 (当 O_ID 和 SO_ID 为空时使用)
        /// </summary>
        public DateTime? modified_begin { get; set; }
        /// <summary>
        /// 修改时间结束
        /// </summary>
        public DateTime? modified_end { get; set; }

    }
}
