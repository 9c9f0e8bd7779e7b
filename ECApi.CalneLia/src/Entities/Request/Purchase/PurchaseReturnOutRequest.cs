/*
 * Identifies one purchase-return outbound order by code; the constructor presets the method name,
 * so callers set only code.
 */
using System;

namespace ECApi.CalneLia.Entities.Request.Purchase
{
    /// <summary>
    /// 采购退货单出库
    /// </summary>
    [Serializable]
    public class PurchaseReturnOutRequest : GyJsonRequest
    {
        public PurchaseReturnOutRequest()
        {
            method = "gy.erp.purchase.return.out";
        }
        /// <summary>
        /// 退仓出库单编码
        /// </summary>
        public string code { get; set; }


    }
}
