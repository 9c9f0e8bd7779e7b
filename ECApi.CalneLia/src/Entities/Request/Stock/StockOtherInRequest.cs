using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 其他入库单
    /// </summary>
    [Serializable]
    public class StockOtherInRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. The lines use StockOtherGoodsItem, whose optional dates and
        /// shelf life may be null.
        /// </summary>
        public StockOtherInRequest()
        {
            // The service method for adding an other-in order.
            method = "gy.erp.stock.other.in.add";
        }



        /// <summary>
        /// 仓库代码
        /// </summary>
        public string warehouse_code { get; set; }

        /// <summary>
        /// 类型:其他入库单类型 1 调拨入库 例:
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
        /// 其他入库单商品详情
        /// </summary>
        public StockOtherGoodsItem[] details { get; set; }


    }
}
