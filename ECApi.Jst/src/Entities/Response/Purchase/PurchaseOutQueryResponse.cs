/*
 * One page of purchase return records. Each PurchaseOutQueryResponseItem holds a return's status,
 * receiver, warehouse and supplier fields and its SKU lines.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Purchase
{
    /// <summary>
    /// Unlike the other paged results here, it also carries page_count, so a caller can know the
    /// number of pages without walking them one by one until has_next turns false.
    /// </summary>
    [Serializable]
    public class PurchaseOutQueryResponse : ApiResult
    {
        /// <summary>
        /// 当前页码
        /// </summary>
        public int page_index { get; set; }

        /// <summary>
        /// 每页行数
        /// </summary>
        public int page_size { get; set; }

        /// <summary>
        /// 是否有下一页
        /// </summary>
        public bool has_next { get; set; }

        /// <summary>
        /// 页数
        /// </summary>
        public int page_count { get; set; }
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool issuccess { get; set; }
        /// <summary>
        /// This page's return records only.
        /// </summary>
        public List<PurchaseOutQueryResponseItem> datas{ get; set; }
    }

    /// <summary>
    /// wh_id is an int here but a string in PurchaseInQueryResponseItem, and wms_co_id is a string
    /// here but an int there, so code shared by the two needs conversions. io_date is a string.
    /// </summary>
    [Serializable]
    public class PurchaseOutQueryResponseItem
    {
        //采购退货单号
        public string io_id { get; set; }

        //创建日期
        public string io_date { get; set; }

        //采购退货单状态
        public string status { get; set; }

        //外部单号
        public string so_id { get; set; }

        //审1审2
        public string f_status { get; set; }

        //仓库
        public string warehouse { get; set; }

        //收件人姓名
        public string receiver_name { get; set; }

        //收件人手机
        public string receiver_mobile { get; set; }

        //省
        public string receiver_state { get; set; }

        //市
        public string receiver_city { get; set; }

        //区
        public string receiver_district { get; set; }

        //收件地址
        public string receiver_address { get; set; }

        //仓库编号
        public int wh_id { get; set; }

        //备注
        public string remark { get; set; }

        //采购单号
        public string po_id { get; set; }

        //供应商
        public string seller_id { get; set; }

        //仓库系统编号
        public string wms_co_id { get; set; }

        //SKU信息
        public List<PurchaseOutQueryResponseSkuItem> items { get; set; }

    }

    /// <summary>
    /// One return SKU line. Unlike the inbound line, qty is nullable, so a missing quantity stays
    /// null. Each line repeats its io_id, so it can be matched to its return on its own.
    /// </summary>
    [Serializable]
    public class PurchaseOutQueryResponseSkuItem
    {
        //采购退货单行ID
        public string ioi_id { get; set; }

        //商品编码
        public string sku_id { get; set; }

        //商品名称
        public string name { get; set; }

        //多种规格
        public string properties_value { get; set; }

        //数量
        public int? qty { get; set; }

        //成本价
        public decimal? cost_price { get; set; }

        //成本金额
        public decimal? cost_amount { get; set; }

        //商家编码ID
        public string i_id { get; set; }

        //备注
        public string remark { get; set; }

        //采购退货单号
        public string io_id { get; set; }

        //销售订单编号
        public string co_id { get; set; }
    }
}
