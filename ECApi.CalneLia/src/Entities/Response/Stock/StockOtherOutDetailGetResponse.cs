using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// 【杂出单找新单】
    /// </summary>
    [Serializable]
    public class StockOtherOutDetailGetResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 明细
        /// </summary>
        public StockOtherOutDetailItem[] details { get; set; }
    }
}
