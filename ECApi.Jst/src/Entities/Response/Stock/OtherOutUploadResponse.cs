/*
 * Result of an other-out upload. A typed datas list hides the base object-typed datas; each item
 * pairs the numeric remote id with the shop order number so_id.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Stock
{
    [Serializable()]
    public class OtherOutUploadResponse : ApiResult
    {
        /// <summary>
        /// 数据
        /// </summary>
        public List<OtherOutUploadResponseItem> datas { get; set; }
    }
    [Serializable()]
    public class OtherOutUploadResponseItem
    {
        /// <summary>
        /// 聚水谭订单编号
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 店铺订单号
        /// </summary>
        public string so_id { get; set; }
    }
}
