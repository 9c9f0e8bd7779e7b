/*
 * A request for other.in.upload holding a list of OtherInUploadItem entries, each with a string
 * warehouse and price-free SKU lines.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Stock
{
    [Serializable]
    public class OtherInUploadRequest : ApiRequest
    {
        public OtherInUploadRequest()
        {
            method = "other.in.upload";
        }

        /// <summary>
        /// Null until assigned; the constructor sets only method.
        /// </summary>
        public List<OtherInUploadItem> NoNameData { get; set; }
    }

    [Serializable]
    public class OtherInUploadItem
    {
        public string so_id { get; set; }

        /// <summary>
        /// A string here, while InventoryCountComfirmUploadItem and OtherInOutUploadItem use an int
        /// warehouse.
        /// </summary>
        public string warehouse { get; set; }

        public List<JstSkuNoPriceItem> items { get; set; }

        public string remark { get; set; }

        public string drp_co_name { get; set; }
    }
}
