/*
 * Result of an other-in/out upload. A typed datas list hides the base object-typed datas; each
 * item pairs the numeric remote io_id with the caller's external_id.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Purchase
{
    [Serializable()]
    public class OtherInOutUploadResponse : ApiResult
    {
        /// <summary>
        /// 数据
        /// </summary>
        public List<OtherInOutUploadResponseItem> datas { get; set; }
    }
    [Serializable()]
    public class OtherInOutUploadResponseItem
    {
        /// <summary>
        /// 聚水潭订单编号
        /// </summary>
        public int io_id { get; set; }
        /// <summary>
        /// 外部订单号
        /// </summary>
        public string external_id { get; set; }
    }
}
