using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Goods
{
    /// <summary>
    /// 条码列表
    /// </summary>
    [Serializable]
    public class BarCodeGetResponse : GyJsonResult
    {
        /// <summary>
        /// 总数
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 条码列表
        /// </summary>
        public BarCodeItem[] barcode { get; set; }
    }
}
