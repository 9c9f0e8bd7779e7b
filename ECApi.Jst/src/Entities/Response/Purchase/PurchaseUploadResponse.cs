/*
 * The result of a purchase upload: a list that pairs each stored int id with the so_id that was
 * sent, so callers can match the records.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Purchase
{
    [Serializable]
    public class PurchaseUploadResponse : ApiResult
    {
        public List<PurchaseUploadResponseItem> datas { get; set; }
    }

    [Serializable]
    public class PurchaseUploadResponseItem
    {
        public int id { get; set; }

        public string so_id { get; set; }
    }
}
