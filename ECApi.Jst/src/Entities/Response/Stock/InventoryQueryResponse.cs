using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Stock
{
    /// <summary>
    /// This derives from ApiRequest, not ApiResult, so it carries its own code and msg fields.
    /// </summary>
    public class InventoryQueryResponse : ApiRequest
    {
        /// <summary>
        ///  结果状态 0成功; 1失败
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 交换结果说明
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 每页条数(小于等于0 则设为 30)
        /// </summary>
        public int page_size { get; set; }
        /// <summary>
        /// 即将请求第几页(小于等于0 则设为 1)
        /// </summary>
        public int page_index { get; set; }
        /// <summary>
        /// 有无下一页(true/false)
        /// </summary>
        public bool has_next { get; set; }
        /// <summary>
        /// 库存
        /// </summary>
        public List<InventoryList> inventorys { get; set; }
    }
    /// <summary>
    /// 库存
    /// </summary>
    public class InventoryList
    {
        /// <summary>
        /// 商家编码
        /// </summary>
        public string sku_id { get; set; }//  商家编码
        /// <summary>
        /// 聚水潭库存关系代码
        /// </summary>
        public string i_id { get; set; }//    聚水潭库存关系代码
        /// <summary>
        /// 实际库存
        /// </summary>
        public int? qty { get; set; }//  实际库存
        /// <summary>
        /// 已锁定库存(已下单跟未发货 即:已占库存)
        /// </summary>
        public int? order_lock { get; set; }//  已锁定库存(已下单跟未发货 即:已占库存)
        /// <summary>
        /// 未发货虚拟出库
        /// </summary>
        public int? virtual_qty { get; set; }//  未发货虚拟出库
        /// <summary>
        /// 采购在途库存
        /// </summary>
        public int? purchase_qty { get; set; }//  采购在途库存
        /// <summary>
        /// 退货区(需在聚水潭标记)
        /// </summary>
        public int? return_qty { get; set; }//  退货区(需在聚水潭标记)
        /// <summary>
        /// 问题品(需在聚水潭标记)
        /// </summary>
        public int? in_qty { get; set; }//  问题品(需在聚水潭标记)
        /// <summary>
        /// 残次品(需在聚水潭标记)
        /// </summary>
        public int? defective_qty { get; set; }//  残次品(需在聚水潭标记)
        /// <summary>
        /// 仓库修改时间
        /// (以下如果没有数据，则表示读的链接erp仓库的修改时间，
        /// 以下有数据，则表示读的wms系统的仓库修改时间，时间不一样)
        /// </summary>
        public DateTime modified { get; set; }
        /// <summary>
        /// 最低库存
        /// </summary>
        public int? min_qty { get; set; }//  最低库存
        /// <summary>
        /// 最高库存
        /// </summary>
        public int? max_qty { get; set; }//  最高库存
    }
}
