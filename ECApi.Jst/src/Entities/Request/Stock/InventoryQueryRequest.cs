/*
 * A request for inventory.query, with a warehouse id, paging and a modification window.
 */
using System;

namespace ECApi.Jst.Entities.Request.Stock
{
    [Serializable]
    public class InventoryQueryRequest : ApiRequest
    {
        /// <summary>
        /// The page fields are left at 0 and the non-nullable dates at DateTime.MinValue unless the
        /// caller sets them.
        /// </summary>
        public InventoryQueryRequest()
        {
            method = "inventory.query";
        }

        public int wms_co_id { get; set; }

        public int page_index { get; set; }

        public int page_size { get; set; }

        public DateTime modified_begin { get; set; }

        public DateTime modified_end { get; set; }
        public string sku_ids { get; set; }

    }
}
