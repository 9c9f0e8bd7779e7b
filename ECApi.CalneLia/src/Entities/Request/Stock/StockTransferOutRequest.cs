/*
 * Identifies one transfer order by code for the stock-out step; the constructor presets the
 * method, so callers set only code.
 */
using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 调拨单出库请求
    /// </summary>
    [Serializable]
    public class StockTransferOutRequest : GyJsonRequest
    {
        public StockTransferOutRequest()
        {
            method = "gy.erp.stock.transfer.out";
        }

        /// <summary>
        /// 调拨单编号
        /// </summary>
        public string code { get; set; }
    }
}
