using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 库存调拨单
    /// </summary>
    [Serializable]
    public class StockTransferRequest : GyJsonRequest
    {
        /// <summary>
        /// Creates a transfer between two warehouses. The in and out steps are separate requests.
        /// </summary>
        public StockTransferRequest()
        {
            // The service method for adding a transfer.
            method = "gy.erp.stock.transfer.add";
            
        }

        /// <summary>
        /// 调入仓库Code
        /// </summary>
        public string warehouse_in_code { get; set; }

        /// <summary>
        /// 调出仓库Code
        /// </summary>
        public string warehouse_out_code { get; set; }

        /// <summary>
        /// 售后订单类型 示例:Y001售后换货 01销售(如果是销售订单并且需要走渠道调整流程执行对应的销售订单,维护订单的详细信息)
        /// </summary>
        public string order_type { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }

        /// <summary>
        /// 申请人
        /// </summary>
        public string Operator { get; set; }



        /// <summary>
        /// 明细
        /// </summary>
        public GoodsNoPriceItem[] detail_list { get; set; }

    }
}
