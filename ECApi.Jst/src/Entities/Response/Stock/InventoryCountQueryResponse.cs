using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Stock
{
    /// <summary>
    /// A page of stock-count documents. The datas property hides the untyped datas on the base
    /// class.
    /// </summary>
    public class InventoryCountQueryResponse : ApiResult
    {
        /// <summary>
        /// 请求第几页(小于等于0则设为1)
        /// </summary>
        public int page_index { get; set; }

        /// <summary>
        /// 每页条数(小于等于0 则设为 30)
        /// </summary>
        public int page_size { get; set; }

        /// <summary>
        /// 有无下一页(true/false)
        /// </summary>
        public bool has_next { get; set; }

        /// <summary>
        /// 请求是否成功(true/false)
        /// </summary>
        public bool issuccess { get; set; }

        /// <summary>
        /// 仓库对应id
        /// </summary>
        public int wms_co_id { get; set; }

        /// <summary>
        /// 盘点数据
        /// </summary>
        public List<InventoryCountQueryResponseItem> datas { get; set; }
    }

    /// <summary>
    /// A stock-count document. io_id 0 is treated as unparsable data, and the pair wms_co_id and
    /// wh_id is mapped to a local warehouse.
    /// </summary>
    [Serializable()]
    public class InventoryCountQueryResponseItem
    {
        /// <summary>
        /// 盘点单聚水潭订单号
        /// </summary>
        public int io_id { get; set; }

        /// <summary>
        /// 盘点日期
        /// </summary>
        public string io_date { get; set; }

        /// <summary>
        /// 订单状态(Created:新建，Confirmed:确认，Cancelled：取消)
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 仓库名称
        /// </summary>
        public string warehouse { get; set; }

        /// <summary>
        /// 聚水潭仓库id
        /// </summary>
        public int wh_id { get; set; }

        /// <summary>
        /// wms仓库id
        /// </summary>
        public int wms_co_id { get; set; }

        ///<summary>
        /// 创建人
        ///</summary>
        public string creator_name { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 单据明细列表
        /// </summary>
        public List<InventoryCountQueryResponseSkuItem> items { get; set; }
    }

    /// <summary>
    /// One counted line. qty can be negative and is used directly as the adjustment quantity.
    /// </summary>
    [Serializable()]
    public class InventoryCountQueryResponseSkuItem
    {
        /// <summary>
        /// 明细ID
        /// </summary>
        public int ioi_id { get; set; }

        /// <summary>
        /// 商家外部编码
        /// </summary>
        public string sku_id { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        ///  SKU规格
        /// </summary>
        public string properties_value { get; set; }

        /// <summary>
        /// 盘点最初数量
        /// </summary>
        public int? r_qty { get; set; }

        /// <summary>
        ///  数量正负
        /// </summary>
        public int qty { get; set; }

    }


}
