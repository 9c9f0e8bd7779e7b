/*
 * An upload result whose datas list pairs each int id with the so_id that was sent, so callers can
 * match stored records to their own numbers.
 */
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Order
{
    public class OtherInUploadResponse : ApiResult
    {
        /// <summary>
        /// Holds the id/so_id pairs.
        /// </summary>
        public List<ListData> datas { get; set; }

        public string remark { get; set; }
    }
    /// <summary>
    /// The same id/so_id shape as PurchaseInUploadResponseItem.
    /// </summary>
    public class ListData
    {
        //进销存订单ID
        public int id { get; set; }

        //外部单号
        public string so_id { get; set; }

    }
}
