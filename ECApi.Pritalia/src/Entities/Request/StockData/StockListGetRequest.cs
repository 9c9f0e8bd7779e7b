namespace ECApi.Pritalia.Entities.Request.StockData
{
    using Newtonsoft.Json;
    using ECApi.Base;
    using ECApi.Pritalia.Entities.Response;
    using System;

    /// <summary>
    /// Stock query filtered by modified time, warehouse or SKU, paged.
    /// </summary>
    public class StockListGetRequest : ApiRequest
    {
        public StockListGetRequest()
        {
            base.serviceType = "stock.list.get";
        }

        /// <summary>
        /// 库存最后修改开始时间
        /// </summary>
        public DateTime? startModified { get; set; }

        /// <summary>
        /// 库存最后修改结束时间
        /// </summary>
        public DateTime? endModified { get; set; }

        /// <summary>
        /// 页数 Max=1000
        /// </summary>
        public int pageNo { get; set; }

        /// <summary>
        /// 每页记录数
        /// </summary>
        public int pageSize { get; set; }

        /// <summary>
        /// 仓库名称
        /// </summary>
        public string warehouseCode { get; set; }

        /// <summary>
        /// 仓库代码
        /// </summary>
        public string ckCode { get; set; }

        /// <summary>
        /// 商品SKU编码
        /// </summary>
        public string sku { get; set; }

    }
}
