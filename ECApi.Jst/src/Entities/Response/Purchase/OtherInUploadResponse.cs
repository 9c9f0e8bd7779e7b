/*
 * Result of an other-in upload. A typed datas list hides the base object-typed datas; each item
 * pairs the numeric remote id with the shop order number so_id.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Purchase
{
    [Serializable()]
    public class OtherInUploadResponse : ApiResult
    {
        /// <summary>
        /// 数据
        /// </summary>
        public List<OtherInUploadResponseItem> datas { get; set; }
    }
    [Serializable()]
    public class OtherInUploadResponseItem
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
