/*
 * Identifies one transfer order by code for the stock-in step; the constructor presets the method,
 * so callers set only code.
 */
using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 调拨单入库请求
    /// </summary>
    [Serializable]
    public class StockTransferInRequest : GyJsonRequest
    {
        public StockTransferInRequest()
        {
            method = "gy.erp.stock.transfer.in";
        }

        /// <summary>
        /// 调拨单编号
        /// </summary>
        public string code { get; set; }
    }
}
