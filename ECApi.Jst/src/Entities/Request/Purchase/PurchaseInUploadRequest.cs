/*
 * A request for purchasein.upload holding a list of PurchaseInUploadItem entries. Each entry ties
 * a supplier_id, so_id and po_id to priced JstSkuItem lines.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Purchase
{
    [Serializable]
    public class PurchaseInUploadRequest : ApiRequest
    {
        public PurchaseInUploadRequest()
        {
            method = "purchasein.upload";
        }

        /// <summary>
        /// Null until assigned, because the constructor sets only method.
        /// </summary>
        public List <PurchaseInUploadItem> NoNameData { get; set; }
    }

    [Serializable]
    public class PurchaseInUploadItem
    {
        public int supplier_id { get; set; }

        public string so_id { get; set; }

        public string po_id { get; set; }

        public List<JstSkuItem> items { get; set; }
    }
}
