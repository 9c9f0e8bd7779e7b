using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// 调拨单抬头
    /// </summary>
    [Serializable]
    public class StockTransfer
    {
        /// <summary>
        /// 调拨单编码|是
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 备注|否
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// 调拨单状态（创建 未审核 已审核 未出库完毕  已出库完毕 未入库完毕 已入库完毕 作废）|是
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 创建时间|是
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// 修改时间 （ 备注：当某个栏位在调用接口查询的时候不返回，默认传 null ）|否
        /// </summary>
        public DateTime? modify_date { get; set; }
        /// <summary>
        /// 审核时间 （ 备注：当某个栏位在调用接口查询的时候不返回，默认传 null ）|否
        /// </summary>
        public DateTime? approve_date { get; set; }
        /// <summary>
        /// 出库时间 （ 备注：当某个栏位在调用接口查询的时候不返回，默认传 null ）|否
        /// </summary>
        public DateTime? out_warehouse_date { get; set; }
        /// <summary>
        /// 入库时间 （ 备注：当某个栏位在调用接口查询的时候不返回，默认传 null ）|否
        /// </summary>
        public DateTime? in_warehouse_date { get; set; }
        /// <summary>
        /// 出库数量|是
        /// </summary>
        public int status_out { get; set; }
        /// <summary>
        /// 入库数量|是
        /// </summary>
        public int status_in { get; set; }
        /// <summary>
        /// 出库仓库编码|是
        /// </summary>
        public string warehouse_out { get; set; }
        /// <summary>
        /// 入库仓库编码|是
        /// </summary>
        public string warehouse_in { get; set; }
        /// <summary>
        /// 调拨单对应商品列表|是
        /// </summary>
        public StockTransferItem[] details { get; set; }
    }
}
