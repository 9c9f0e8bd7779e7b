/*
 * A request for the inventory upload method. Top-level wms_co_id, type and is_confirm apply to the
 * whole request, and the lines sit in data as InventoryUploadDetailItem entries with price-free
 * SKU lines.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Stock
{
    /// <summary>
    /// 库存上传
    /// </summary>
    [Serializable]
    public class InventoryUploadRequest : ApiRequest
    {
        public InventoryUploadRequest()
        {
            method = "jushuitan.inventory.upload";
        }
        /// <summary>
        /// It sits on the request itself and not on each item, so every item in data shares it.
        /// </summary>
        public int wms_co_id { get; set; }
        public string type { get; set; }

        public bool is_confirm { get; set; }

        /// <summary>
        /// Named data here, not NoNameData as in the other upload requests, and null until
        /// assigned.
        /// </summary>
        public List<InventoryUploadDetailItem> data { get; set; }
    }

    [Serializable]
    public class InventoryUploadDetailItem
    {
        public string so_id { get; set; }

        public int warehouse { get; set; }

        public string remark { get; set; }

        public List<JstSkuNoPriceItem> items { get; set; }
    }
}
