using System;

namespace ECApi.CalneLia.Entities.Request.BasicData
{
    /// <summary>
    /// 获取获取商品条码请求
    /// </summary>
    public class BarcodeRequest:GyJsonRequest
    {
        /// <summary>
        /// Queries barcodes with time and data_type filters. data_type is an int and defaults to 0,
        /// which is not among its listed values.
        /// </summary>
        public BarcodeRequest()
        {
            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
            // The same method name as BarCodeGetRequest.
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
        /// 修改时间--开始--必须同时使用
        /// </summary>
        public DateTime start_date { get; set; }

        /// <summary>
        /// 修改时间--结束“
        /// </summary>
        public DateTime end_date { get; set; }

        /// <summary>
        /// 查询类型 1条码表 2平台关联条码   1标签档案查询 2第三方平台档案查询   ok
        /// </summary>
        public int data_type { get; set; }

        /// <summary>
        /// 商品code
        /// </summary>
        public string item_code { get; set; }

        /// <summary>
        /// sku_code
        /// </summary>
        public string sku_code { get; set; }

        /// <summary>
        /// 条码（第三方平台档案查询时为平台条码，支持模糊查询） item.barcode  
        /// </summary>
        public string barcode { get; set; }




    }
}
