using System;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 新增库存调整申请单
    /// </summary>
    [Serializable]
    public class StockAdjustRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. order_type is a string, so "1" and "-1" go as text, not as
        /// numbers.
        /// </summary>
        public StockAdjustRequest()
        {
            // The service method for adding a stock adjustment.
            method = "gy.erp.stock.adjust.add";
        }
        /// <summary>
        /// 调整单类型:1盘盈，-1盘亏
        /// </summary>
        public string order_type { get; set; }

        /// <summary>
        /// 仓库code
        /// </summary>
        public string warehouse_code { get; set; }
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
        public GoodsItem[] detail_list { get; set; }

    }
}
