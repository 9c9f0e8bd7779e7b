using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 库位信息添加
    /// </summary>
    [Serializable]
    public class LocationAddRequest : GyJsonRequest
    {
        /// <summary>
        /// Links a barcode to a storage location in a warehouse. There is no paging, because this
        /// is a single add.
        /// </summary>
        public LocationAddRequest()
        {
            // The service method for adding a location.
            method = "gy.erp.item.location.add";
        }

        /// <summary>
        /// 仓库代码
        /// </summary>
        public string warehouse_code { get; set; }

        /// <summary>
        /// 库位代码
        /// </summary>
        public string location_code { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string barcode { get; set; }
    }
}
