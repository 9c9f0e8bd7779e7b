/*
 * Result of an allocation upload. It adds a typed datas list, hiding the object-typed datas of
 * ApiResult; each item pairs the remote order id with the shop order number.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Purchase
{
    [Serializable()]
    public class AllocateKcUploadResponse : ApiResult
    {
        /// <summary>
        /// 数据
        /// </summary>
        public List<AllocateKcUploadResponseItem> datas { get; set; }
    }
    [Serializable()]
    public class AllocateKcUploadResponseItem
    {
        /// <summary>
        /// 聚水谭订单编号
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 店铺订单号
        /// </summary>
        public string so_id { get; set; }
    }
}
