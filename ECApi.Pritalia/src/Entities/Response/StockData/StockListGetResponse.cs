namespace ECApi.Pritalia.Entities.Response.StockData
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Reply to the stock.list.get request with one row per SKU and warehouse.
    /// </summary>
    public class StockListGetResponse
    {
        public PageItem page { get; set; }

        public List<StockListItem> stockListGet { get; set; }
    }


    public class StockListItem
    {
        /// <summary>
        /// 商品SKU编码
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// 库存数
        /// </summary>
        public int sl { get; set; }

        /// <summary>
        /// 包含店铺仓的未发货数量
        /// </summary>
        public int sl2 { get; set; }

        /// <summary>
        /// 可用发货数量
        /// </summary>
        public int kysl { get; set; }

        /// <summary>
        /// 仓库代码
        /// </summary>
        public string ckCode { get; set; }

        /// <summary>
        /// 仓库名称
        /// </summary>
        public string warehouseCode { get; set; }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime lastchanged { get; set; }
    }
}
