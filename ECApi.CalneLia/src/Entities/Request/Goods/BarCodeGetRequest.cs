using System;

namespace ECApi.CalneLia.Entities.Request.Goods
{
    /// <summary>
    /// Queries barcodes by item, SKU or part of a barcode.
    /// </summary>
    [Serializable]
    public class BarCodeGetRequest:GyJsonRequest
    {
        /// <summary>
        /// Sets paging defaults and the method name.
        /// </summary>
        public BarCodeGetRequest()
        {
            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
            // The same method name as BarcodeRequest, which adds time and data_type filters.
            method = "gy.erp.item.barcode.get";
        }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int page_no { get; set; }

        /// <summary>
        /// 输出最多条数 默认100 最大1000
        /// </summary>
        public int page_size { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_code { get; set; }

        /// <summary>
        /// sku码
        /// </summary>
        public string sku_code { get; set; }

        /// <summary>
        /// 条码 支持模糊查询
        /// </summary>
        public string barcode { get; set; }
    }
}
