using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 其他出库单
    /// </summary>
    [Serializable]
    public class StockOtherOutRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. Its fields match StockOtherInRequest.
        /// </summary>
        public StockOtherOutRequest()
        {
            // The service method for adding an other-out order.
            method = "gy.erp.stock.other.out.add";
        }



        /// <summary>
        /// 仓库代码
        /// </summary>
        public string warehouse_code { get; set; }

        /// <summary>
        /// 类型:其他出库单类型
        /// </summary>
        public string type { get; set; }


        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }

        /// <summary>
        /// wms订单编码
        /// </summary>
        public string wms_bizcode { get; set; }


        /// <summary>
        /// 其他出库单商品详情
        /// </summary>
        public StockOtherGoodsItem[] details { get; set; }
    }
}
