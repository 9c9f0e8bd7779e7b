/*
 * A paged query for inventory.count.query that defaults to page 1 of 30 rows. Unlike the other
 * query requests here, the dates, io_ids and status are plain strings, and the class has no
 * Serializable mark.
 */
namespace ECApi.Jst.Entities.Request.Stock
{
    /// <summary>
    /// 实物盘点单单据查询
    /// </summary>
    public class InventoryCountQueryRequest : ApiRequest
    {
        public InventoryCountQueryRequest()
        {
            page_index = 1;
            page_size = 30;
            method = "inventory.count.query";
        }

        public int page_index { get; set; }
        public int page_size { get; set; }
        /// <summary>
        /// The caller formats the time as a string; the type does not check the format.
        /// </summary>
        public string modified_begin { get; set; }
        public string modified_end { get; set; }
        public string io_ids { get; set; }
        public string status { get; set; }
    }
}
