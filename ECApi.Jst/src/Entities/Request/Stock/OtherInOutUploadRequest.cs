/*
 * A request for the other in/out upload method that carries one OtherInOutUploadItem, not a list.
 * That item holds the confirm flag, the warehouse ids, the type, external_id and price-free SKU
 * lines.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Stock
{
    [Serializable]
    public class OtherInOutUploadRequest : ApiRequest
    {
        public OtherInOutUploadRequest()
        {
            method = "jushuitan.otherinout.upload";
        }

        /// <summary>
        /// A single object, null until assigned.
        /// </summary>
        public OtherInOutUploadItem NoNameData { get; set; }
    }

    [Serializable]
    public class OtherInOutUploadItem
    {
        /// <summary>
        /// A plain bool, so it is false unless set to true.
        /// </summary>
        public bool is_confirm { get; set; }

        public int wms_co_id { get; set; }

        public int warehouse { get; set; }

        public string type { get; set; }
        /// <summary>
        /// type and external_id are free strings; nothing here checks them.
        /// </summary>
        public string external_id { get; set; }

        public List<JstSkuNoPriceItem> items { get; set; }

        public string remark { get; set; }

        public string drp_co_name { get; set; }
    }

}
