using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Stock
{
    /// <summary>
    /// A page of other in/out documents. The page fields are nullable, so they can be missing from
    /// the response.
    /// </summary>
    [Serializable()]
    public class OtherInoutQueryResponse : ApiResult
    {
        /// <summary>
        /// 当前页码(小于等于0则设为1;大于总页数则返回空)
        /// </summary>
        public int? page_index { get; set; }
        /// <summary>
        /// 每页条数(大于0则生效;大于默认值则设为30，最大50)
        /// </summary>
        public int? page_size { get; set; }
        /// <summary>
        /// 是否还有下一页(true/false)
        /// </summary>
        public bool has_next { get; set; }
        /// <summary>
        /// 数据列表
        /// </summary>
        public List<OtherInoutQueryResponseItem> datas { get; set; }
    }
    /// <summary>
    /// An in/out document. io_id is nullable here, while it is a non-null int on stock-count items.
    /// </summary>
    [Serializable()]
    public class OtherInoutQueryResponseItem
    {
        /// <summary>
        /// 出入库编码
        /// </summary>
        public int? io_id { get; set; }
        /// <summary>
        ///单据创建时间
        /// </summary>
        public string io_date { get; set; }
        /// <summary>
        ///状态入库(Confirmed)
        /// </summary>

        public string status { get; set; }
        /// <summary>
        /// 仓库名称
        /// </summary>
        public string warehouse { get; set; }
        /// <summary>
        /// 收货人
        /// </summary>
        public string receiver_name { get; set; }
        /// <summary>
        /// 收货人手机号
        /// </summary>
        public string receiver_mobile { get; set; }
        /// <summary>
        /// 收货人所在省份
        /// </summary>
        public string receiver_state { get; set; }
        /// <summary>
        /// 收货人所在城市
        /// </summary>
        public string receiver_city { get; set; }
        /// <summary>
        /// 收货人所在地区
        /// </summary>
        public string receiver_district { get; set; }
        /// <summary>
        /// 收货人详细地址
        /// </summary>
        public string receiver_address { get; set; }
        /// <summary>
        /// 仓库id
        /// </summary>
        public int wh_id { get; set; }
        /// <summary>
        /// 发货仓库 id
        /// </summary>
        public int wms_co_id { get; set; }
        /// <summary>
        /// 留言(备注)
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 采购单编码
        /// </summary>
        public int? po_id { get; set; }
        /// <summary>
        /// 单据类型入库 St入库 CO销售出库 PO采购入库 Inventory盘点单 Adjust调整单 Borrow借入入库 BackBorrow归还入库 Return 退货入库  Purchasereturn采购退货出库 ProdIn 生产入库  ProdOut  生产出库 RS_IN  残渣入库RS_OUT 残渣出库 ALLOCATE调拨出库
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 供应商ID
        /// </summary>
        public string supplier_id { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public string labels { get; set; }
        /// <summary>
        /// 原始单据号(入库单/出库单/盘点单)
        /// </summary>
        public string so_id { get; set; }
        /// <summary>
        /// 商品明细
        /// </summary>
        public List<OtherInoutQueryResponseSkuItem> items { get; set; }
    }
    /// <summary>
    /// One in/out line. Quantity and prices are nullable.
    /// </summary>
    [Serializable()]
    public class OtherInoutQueryResponseSkuItem
    {
        /// <summary>
        /// 明细ID
        /// </summary>
        public int? ioi_id { get; set; }
        /// <summary>
        /// 商家外部编码
        /// </summary>
        public string sku_id { get; set; }
        /// <summary>
        /// 商品简称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// SKU规格
        /// </summary>
        public string properties_value { get; set; }
        /// <summary>
        /// 数量(库存必填)
        /// </summary>
        public int? qty { get; set; }
        /// <summary>
        /// 单价(库存必填,电商单必填,ERP单不必填)
        /// </summary>
        public decimal? sale_price { get; set; }
        /// <summary>
        /// 销售金额(库存必填,电商单必填,ERP单不必填)
        /// </summary>
        public decimal? sale_amount { get; set; }
    }
}
