using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 其他入库出库对象实体
    /// </summary>
    [Serializable]
    public class StockOtherGoodsItem
    {
        /// <summary>
        /// 商品条码
        /// </summary>
        public string barcode { get; set; }

        /// <summary>
        /// 商品代码
        /// </summary>
        public string item_code { get; set; }

        /// <summary>
        /// 规格代码
        /// </summary>
        public string sku_code { get; set; }

        /// <summary>
        /// 货位代码
        /// </summary>
        public string location_code { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        public string qty { get; set; }

        /// <summary>
        /// 商品备注
        /// </summary>
        public string note { get; set; }

        /// <summary>
        /// SN码加不停的生成唯一的编码
        /// </summary>
        public string uniqueCode { get; set; }

        /// <summary>
        /// 商品批次号
        /// </summary>
        public string batchNumber { get; set; }

        /// <summary>
        /// 商品生产日期
        /// </summary>
        public DateTime? manufacturingDate { get; set; }

        /// <summary>
        /// 商品入库日期
        /// </summary>
        public DateTime? stockDate { get; set; }

        /// <summary>
        /// 保质期
        /// </summary>
        public int? shelfLife { get; set; }


    }
}
