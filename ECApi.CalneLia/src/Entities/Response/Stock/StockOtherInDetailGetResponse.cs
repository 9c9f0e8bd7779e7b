using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// 【杂入单找新单】
    /// </summary>
    [Serializable]
    public class StockOtherInDetailGetResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 明细
        /// </summary>
        public StockOtherInDetailItem[] details { get; set; }
    }
}
