/*
 * The records that purchase inbound queries return, and the result of a purchase inbound upload.
 * Each PurchaseInQueryResponseItem holds a receipt's ids, supplier, warehouse, dates and SKU
 * lines.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Purchase
{
    /// <summary>
    /// io_id, supplier_id and wh_id are strings, while wms_co_id is an int. io_date is a string and
    /// modified a nullable DateTime, so only modified can be compared without parsing.
    /// </summary>
    [Serializable]
    public class PurchaseInQueryResponseItem 
    {
        //入库单号
        public string io_id { get; set; }

        //采购单号
        public string po_id { get; set; }

        //仓库
        public string warehouse { get; set; }

        //供应商编码
        public string supplier_id { get; set; }

        //系统仓库编码
        public int wms_co_id { get; set; }

        //仓库编码
        public string wh_id { get; set; }

        //供应商名称
        public string supplier_name { get; set; }

        //备注
        public string remark { get; set; }

        //入库单日期
        public string io_date { get; set; }

        //修改时间
        public DateTime? modified { get; set; }

        //SKU信息
        public List<PurchaseInQueryResponseSkuItem> items { get; set; }

    }

    /// <summary>
    /// One inbound SKU line. qty is a plain int; cost_price and cost_amount are nullable, so either
    /// can be null while qty reads 0.
    /// </summary>
    [Serializable]
    public class PurchaseInQueryResponseSkuItem
    {
        //入库单子项ID
        public string ioi_id { get; set; }

        //商家自己的商品编码
        public string sku_id { get; set; }

        //商品名称
        public string name { get; set; }

        //数量
        public int qty { get; set; }

        //成本价
        public decimal? cost_price { get; set; }

        //成本金额
        public decimal? cost_amount { get; set; }

    }

    /// <summary>
    /// The purchase inbound upload result, listing the stored records.
    /// </summary>
    [Serializable]
    public class PurchaseInUploadResponse : ApiResult
    {
        /// <summary>
        /// Pairs each stored id with its so_id.
        /// </summary>
        public List<PurchaseInUploadResponseItem> datas { get; set; }
    }

    /// <summary>
    /// The same id/so_id shape as ListData and PurchaseUploadResponseItem.
    /// </summary>
    [Serializable]
    public class PurchaseInUploadResponseItem
    {
        /// <summary>
        /// The int id of the stored record.
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// The so_id that was sent.
        /// </summary>
        public string so_id { get; set; }
    }
}
