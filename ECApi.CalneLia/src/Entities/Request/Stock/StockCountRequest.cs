using System;
using System.Collections.Generic;

namespace ECApi.CalneLia.Entities.Request.Stock
{
    /// <summary>
    /// 新增盘点单
    /// </summary>
    [Serializable]
    public class StockCountRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. Count lines carry no price.
        /// </summary>
        public StockCountRequest()
        {
            // The service method for adding a stock count.
            method = "gy.erp.stock.count.add";
        }

        /// <summary>
        /// 仓库代码
        /// </summary>
        public string warehouse_code { get; set; }

        /// <summary>
        /// 盘点单类型,字母编码：A盲盘 B明盘 M指定货位盘点 O保本盘点
        /// </summary>
        public string type_code { get; set; }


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
        public List<GoodsNoPriceItem> details { get; set; }

    }
}
