using System;

namespace ECApi.CalneLia.Entities.Request.Purchase
{
    /// <summary>
    /// 新增到货单
    /// </summary>
    [Serializable]
    public class PurchaseArriveRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. ex_cost is a string, so the amount goes exactly as the caller
        /// formats it.
        /// </summary>
        public PurchaseArriveRequest()
        {
            // The service method for adding an arrival.
            method = "gy.erp.purchase.arrive.add";
        }

        /// <summary>
        /// 采购单编码
        /// </summary>
        public string purchase_code { get; set; }

        /// <summary>
        /// 仓库代码
        /// </summary>
        public string warehouse_code { get; set; }

        /// <summary>
        ///  供应商代码
        /// </summary>
        public string supplier_code { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        public string order_type { get; set; }

        /// <summary>
        /// 售后WMS订单的code,如果是售后到货单必填
        /// </summary>
        public string wms_bizcode { get; set; }

        /// <summary>
        /// 物流费
        /// </summary>
        public string ex_cost { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public string Operator { get; set; }

        /// <summary>
        /// 商品明细列表
        /// </summary>
        public GoodsItem[] detail_list { get; set; }
    }
}
