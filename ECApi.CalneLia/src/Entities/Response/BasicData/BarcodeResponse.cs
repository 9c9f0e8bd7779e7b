using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// 查询商品条码列表
    /// </summary>
    [Serializable]
    public class BarcodeResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// 条码列表
        /// </summary>
        public Barcode[] barcode { get; set; }
    }
}
