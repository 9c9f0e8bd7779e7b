/*
 * Builds a paged warehouse query for the gy.erp.warehouse.get method on top of GyJsonRequest,
 * defaulting to page 1 with 100 rows per page.
 */
using System;

namespace ECApi.CalneLia.Entities.Request.BasicData
{
    [Serializable]
    public class WarehouseRequest : GyJsonRequest
    {
        public WarehouseRequest()
        {
            this.page_no = 1;
            this.page_size = 100;
            this.method = "gy.erp.warehouse.get";
        }

        public int page_no
        {
            set;
            get;
        }
        public int page_size
        { 
            set; 
            get; 
        }
        /// <summary>
        /// Unassigned modify-date bounds hold DateTime.MinValue rather than null.
        /// </summary>
        public DateTime modify_start_date
        {
            set;
            get;
        }
        public DateTime modify_end_date
        {
            set;
            get;
        }
        public string code
        {
            set;
            get;
        } 
    }
}
