/*
 * A request for inventory.count.confirm.upload holding a list of items. Each item has so_id, an
 * int warehouse, a remark and price-free SKU lines.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Stock
{
    [Serializable]
    public class InventoryCountComfirmUploadRequest : ApiRequest
    {
        public InventoryCountComfirmUploadRequest()
        {
            method = "inventory.count.confirm.upload";
        }

        /// <summary>
        /// Null until assigned; the constructor sets only method.
        /// </summary>
        public List<InventoryCountComfirmUploadItem> NoNameData { get; set; }
    }

    [Serializable]
    public class InventoryCountComfirmUploadItem
    {
        public string so_id { get; set; }
        /// <summary>
        /// An int here, while OtherInUploadItem and OtherOutUploadItem use a string warehouse.
        /// </summary>
        public int warehouse { get; set; }
        public string remark { get; set; }

        public List<JstSkuNoPriceItem> items { get; set; }

    }
}
