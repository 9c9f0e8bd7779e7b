using System;

namespace ECApi.CalneLia.Entities.Request.Purchase
{
    /// <summary>
    /// 新增采购订单
    /// </summary>
    [Serializable]
    public class PurchaseAddRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. plan_date is a DateTime and holds DateTime.MinValue when not
        /// set.
        /// </summary>
        public PurchaseAddRequest()
        {
            // The service method for adding a purchase order.
            method = "gy.erp.purchase.add";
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
        /// 订单类型
        /// </summary>
        public string order_type { get; set; }

        /// <summary>
        /// 计划时间
        /// </summary>
        public DateTime plan_date { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }

        /// <summary>
        /// 商品明细列表
        /// </summary>
        public GoodsBarCodeItem[] detail_list { get; set; }



    }
}
