using System;

namespace ECApi.CalneLia.Entities.Request.Purchase
{
    /// <summary>
    /// 查询采购退货单
    /// </summary>
    [Serializable]
    public class PurchaseReturnGetRequest : GyJsonRequest
    {
        /// <summary>
        /// Queries purchase returns by time ranges, warehouse, supplier or code.
        /// </summary>
        public PurchaseReturnGetRequest()
        {
            // The service method for reading purchase returns.
            method = "gy.erp.purchase.return.get";
            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
        }
        /// <summary>
        /// 页码
        /// </summary>
        public int page_no { get; set; }


        /// <summary>
        /// 输出最多条数 默认100 最大1000
        /// </summary>
        public int page_size { get; set; }


        /// <summary>
        /// 创建时间--开始--必须同时使用
        /// </summary>
        public DateTime start_create { get; set; }

        /// <summary>
        /// 创建时间--结束
        /// </summary>
        public DateTime end_create { get; set; }

        /// <summary>
        /// 确认时间--开始--必须同时使用
        /// </summary>
        public DateTime start_approve { get; set; }

        /// <summary>
        /// 确认时间--结束
        /// </summary>
        public DateTime end_approve { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string warehouse_code { get; set; }

        /// <summary>
        /// 供应商编号
        /// </summary>
        public string supplier_code { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public int status { get; set; }

    }
}
