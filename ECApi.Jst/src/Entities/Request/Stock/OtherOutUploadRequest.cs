/*
 * A request for other.out.upload holding a list of OtherOutUploadItem entries.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Stock
{
    [Serializable]
    public class OtherOutUploadRequest : ApiRequest
    {
        public OtherOutUploadRequest()
        {
            method = "other.out.upload";
        }

        /// <summary>
        /// Null until assigned; the constructor sets only method.
        /// </summary>
        public List<OtherOutUploadItem> NoNameData { get; set; }
    }

    [Serializable]
    public class OtherOutUploadItem
    {
        public string so_id { get; set; }

        public string warehouse { get; set; }

        /// <summary>
        /// Priced JstSkuItem lines, while the matching in-upload item uses price-free
        /// JstSkuNoPriceItem.
        /// </summary>
        public List<JstSkuItem> items { get; set; }

        public string remark { get; set; }

        public string drp_co_name { get; set; }
    }
}
