/*
 * A request for the purchase upload method. Unlike most upload requests here, its NoNameData is a
 * single PurchaseUploadItem and not a list, so one request carries one purchase with its priced
 * SKU lines.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Purchase
{
    [Serializable]
    public class PurchaseUploadRequest : ApiRequest
    {
        public PurchaseUploadRequest()
        {
            method = "jushuitan.purchase.upload";
        }

        /// <summary>
        /// One object, not a list, and null until assigned.
        /// </summary>
        public PurchaseUploadItem NoNameData { get; set; }
    }

    [Serializable]
    public class PurchaseUploadItem
    {
        /// <summary>
        /// The dates are plain strings, so their format is up to the caller.
        /// </summary>
        public string po_date { get; set; }

        public string plan_arrive_date { get; set; }

        /// <summary>
        /// Nullable, so it can stay unset, unlike the int supplier_id and tax_rate, which are 0
        /// when not assigned.
        /// </summary>
        public int? wms_co_id { get; set; }

        public int tax_rate { get; set; }

        public string purchaser_name { get; set; }

        public string remark { get; set; }

        public string send_address { get; set; }

        public string term { get; set; }

        public int supplier_id { get; set; }

        public string external_id { get; set; }

        public List<JstSkuItem> items { get; set; }
    }
}
