using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Stock
{
    /// <summary>
    /// A page of transfer documents. The datas property hides the untyped datas on the base class.
    /// </summary>
    [Serializable()]
    public class AllocateQueryResponse: ApiResult
    {
        /// <summary>
        /// 即将请求第几页(小于等于0 则设为 1)
        /// </summary>
        public int page_index { get; set; }
        /// <summary>
        /// 每页条数(小于等于0 则设为 30)最大 50
        /// </summary>
        public int page_size { get; set; }
        /// <summary>
        /// 有无下一页(true/false)
        /// </summary>
        public bool has_next { get; set; }
        /// <summary>
        /// 数据列表
        /// </summary>
        public List<AllocateQueryResponseItem> datas { get; set; }
    }
    /// <summary>
    /// A transfer document. The warehouse ids here are strings, unlike the int ids on stock-count
    /// documents.
    /// </summary>
    [Serializable()]
    public class AllocateQueryResponseItem
    {
        /// <summary>
        /// 线上店铺编码
        /// </summary>
        public string co_id { get; set; }
        /// <summary>
        /// 发货方唯一编号
        /// </summary>
        public string wms_co_id { get; set; }
        /// <summary>
        /// 关联发货方唯一编号
        /// </summary>
        public string link_wms_co_id { get; set; }
        /// <summary>
        /// 调拨单编码
        /// </summary>
        public string io_id { get; set; }
        /// <summary>
        /// 单据创建时间
        /// </summary>
        public DateTime? io_date { get; set; }
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime? modified { get; set; }
        /// <summary>
        /// 出库单状态(未审核待审核Created;已审核FULLY_CHECKED;已发货Confirmed;已取消CheckFail)
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 发货仓库(需在管易那边配置好仓库档案)
        /// </summary>
        public string warehouse { get; set; }
        /// <summary>
        /// 关联发货仓库(需在管易那边配置好仓库档案)
        /// </summary>
        public string link_warehouse { get; set; }
        /// <summary>
        /// 发货状态(SYNCED_WMS已通知Wmsg;FAIL_SYNCED_WMS通知Wmsg失败;READY_SEND_WMS等待同步到Wms;CONFIRMED已发货;CANCELLED已取消)
        /// </summary>
        public string f_status { get; set; }
        /// <summary>
        /// 单据类型（INNER调拨）
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 聚水潭发货方唯一编号
        /// </summary>
        public string wh_id { get; set; }
        /// <summary>
        /// 聚水潭关联发货方唯一编号
        /// </summary>
        public string link_wh_id { get; set; }
        /// <summary>
        /// 调拨商品
        /// </summary>
        public List<AllocateQueryResponseSkuItem> items { get; set; }
    }
    /// <summary>
    /// One transfer line, identified by ioi_id within io_id.
    /// </summary>
    [Serializable()]
    public class AllocateQueryResponseSkuItem
    {
        /// <summary>
        /// 调拨单编码
        /// </summary>
        public string io_id { get; set; }
        /// <summary>
        /// 明细ID
        /// </summary>
        public string ioi_id { get; set; }
        /// <summary>
        /// 商家外部编码
        /// </summary>
        public string sku_id { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// SKU规格
        /// </summary>
        public string properties_value { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int qty { get; set; }
    }
}
