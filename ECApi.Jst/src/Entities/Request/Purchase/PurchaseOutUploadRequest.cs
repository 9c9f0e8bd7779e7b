/*
 * A request for purchaseout.upload holding a list of PurchaseOutUploadItem entries. Each entry
 * holds supplier_id, so_id, priced SKU lines and a remark.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Purchase
{
    [Serializable]
    public class PurchaseOutUploadRequest : ApiRequest
    {
        public PurchaseOutUploadRequest() 
        {
            method = "purchaseout.upload";
        }

        /// <summary>
        /// Null until the caller assigns a list; the constructor sets only method.
        /// </summary>
        public List<PurchaseOutUploadItem> NoNameData { get;set; }
    }

    [Serializable]
    public class PurchaseOutUploadItem
    {
        public int supplier_id { get; set; }

        public string so_id { get; set; }

        public List<JstSkuItem> items { get; set; }

        public string remark { get; set; }
    }
}
