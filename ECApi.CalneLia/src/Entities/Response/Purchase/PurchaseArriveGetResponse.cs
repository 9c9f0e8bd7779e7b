using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Purchase
{
    /// <summary>
    /// 采购进货单返回
    /// </summary>
    [Serializable]
    public class PurchaseArriveGetResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// 采购单列表
        /// </summary>
        public PurchaseArrive[] purchaseArrives { get; set; }
    }
}
