using System;

namespace ECApi.CalneLia.Entities.Request.Purchase
{
    /// <summary>
    /// 新增采购退货单
    /// </summary>
    [Serializable]
    public class PurchaseReturnRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. The lines use GoodsNoUniqueItem.
        /// </summary>
        public PurchaseReturnRequest()
        {
            // The service method for adding a purchase return.
            method = "gy.erp.purchase.return.add";
        }

        /// <summary>
        /// 仓库代码
        /// </summary>
        public string warehouse_code { get; set; }

        /// <summary>
        /// 供应商代码
        /// </summary>
        public string supplier_code { get; set; }


        /// <summary>
        /// 退货类型
        /// </summary>
        public string type_code { get; set; }

        /// <summary>
        /// 物流费
        /// </summary>
        public string ex_cost { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }

        /// <summary>
        /// 商品明细列表
        /// </summary>
        public GoodsNoUniqueItem[] detail_list { get; set; }
    }
}
