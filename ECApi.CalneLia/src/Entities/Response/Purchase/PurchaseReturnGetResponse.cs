using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Purchase
{
    /// <summary>
    /// 采购退单返回
    /// </summary>
    [Serializable]
    public class PurchaseReturnGetResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// 采购退单列表
        /// </summary>
        public PurchaseReturn[] purchaseReturns { get; set; }
    }
}
