using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// The reply to NewStockGetRequest. total counts all matching rows, not only the rows on the
    /// current page.
    /// </summary>
    [Serializable]
    public class NewStockGetResponse : GyJsonResult
    {

        /// <summary>
        /// 总条数
        /// </summary>
        public int total { get; set; }


        /// <summary>
        /// 商品库存对象
        /// </summary>
        public StockItem[] stocks { get; set; }

    }


    /// <summary>
    /// One stock row. The quantities are strings, so they must be parsed before any arithmetic.
    /// </summary>
    [Serializable]
    public class StockItem
    {
        /// <summary>
        /// 商品barcode:如果为子库存则barcode为子库存的barcode,子库存标识设为TRUE反之为FALSE',
        /// </summary>
        public string barcode { get; set; }

        /// <summary>
        /// 是否作废 true 作废 ,false 未作废';
        /// </summary>
        public bool del { get; set; }

        /// <summary>
        /// 仓库code
        /// </summary>
        public string warehouse_code { get; set; }


        /// <summary>
        /// 商品code',
        /// </summary>
        public string item_code { get; set; }


        /// <summary>
        /// sku_code',
        /// </summary>
        public string sku_code { get; set; }


        /// <summary>
        /// 实际库存',
        /// </summary>
        public string qty { get; set; }


        /// <summary>
        /// 可用库存',
        /// </summary>
        public string salable_qty { get; set; }


        /// <summary>
        /// 在途库存',
        /// </summary>
        public string road_qty { get; set; }

        /// <summary>
        /// 已占用库存',
        /// </summary>
        public string pick_qty { get; set; }


        /// <summary>
        /// 商品名称',
        /// </summary>
        public string item_name { get; set; }

        /// <summary>
        /// sku名称',
        /// </summary>
        public string item_sku_name { get; set; }


        /// <summary>
        /// 仓库名称'
        /// </summary>
        public string warehouse_name { get; set; }


    }
}
