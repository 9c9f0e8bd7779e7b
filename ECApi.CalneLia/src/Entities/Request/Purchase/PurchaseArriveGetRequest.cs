using System;

namespace ECApi.CalneLia.Entities.Request.Purchase
{
    /// <summary>
    /// 获取到货单
    /// </summary>
    [Serializable]
    public class PurchaseArriveGetRequest : GyJsonRequest
    {
        /// <summary>
        /// Queries purchase arrivals. Each time filter is a start and end pair.
        /// </summary>
        public PurchaseArriveGetRequest()
        {
            // The service method for reading arrivals.
            method = "gy.erp.purchase.arrive.get";
            // Paging starts at page 1.
            page_no = 1;
            // Default page of 100. The property comment gives 1000 as the largest page size.
            page_size = 100;
        }
        /// <summary>
        /// 当前页码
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
        /// 仓库编码
        /// </summary>
        public string warehouse_code { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        public string supplier_code { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 是否作废 1已作废 0未作废
        /// </summary>
        public int status { get; set; }

        /// <summary>
        /// 修改时间 开始 必须与修改时间END同时使用 修改时间用时间变更就抓数据.不用分页 多次查询'
        /// </summary>
        public DateTime start_modify { get; set; }

        /// <summary>
        /// 修改时间  修改时间用时间变更就抓数据.不用分页 多次查询'
        /// </summary>
        public DateTime end_modify { get; set; }

        /// <summary>
        /// 是否包含已生成退单数据 true 包含 false不包含
        /// </summary>
        public bool has_cancel_data { get; set; }

        /// <summary>
        /// 应付账款记录标识 是否生成记录 -1全部 1是 0否
        /// </summary>
        public int has_account { get; set; }

    }
}
