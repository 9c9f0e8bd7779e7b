using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// 查调拨单列表
    /// </summary>
    [Serializable]
    public class StockTransferGetResponse : GyJsonResult
    {
        /// <summary>
        /// 总数
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// 调拨单列表
        /// </summary>
        public StockTransfer[] stockTransfers { get; set; }
    }
}
