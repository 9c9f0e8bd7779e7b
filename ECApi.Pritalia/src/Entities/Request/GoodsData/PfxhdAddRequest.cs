/*
 * Describes a "pfxhd.add" document. The header holds a document number, the out and in warehouse
 * codes, a customer code, numeric ids, dates, flags, totals, and a sku list of PfxhdItemDetailItem
 * lines. It does not override ApiData, unlike the list-based add requests, so these properties go
 * out through whatever the base ApiRequest does with them. The nullable DateTime fields can stay
 * null when a date is unknown. The int flags such as is_js, is_ys and is_dx are 0 unless they are
 * set.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Pritalia.Entities.Request.GoodsData
{
    public class PfxhdAddRequest : ApiRequest
    {
        public PfxhdAddRequest()
        {
            serviceType = "pfxhd.add";
        }

        /// <summary>
        /// 调拨单
        /// </summary>
        public string djbh { get; set; }

        /// <summary>
        /// 库存调出仓库
        /// </summary>
        public string warehouseCode { get; set; }

        /// <summary>
        /// 库存调入仓
        /// </summary>
        public string ckCode { get; set; }

        /// <summary>
        /// 客户
        /// </summary>
        public string khCode { get; set; }
        public int kh_id { get; set; }

        /// <summary>
        /// 仓库ID
        /// </summary>
        public int ck_id { get; set; }
        public int kw_id { get;  set; }
        /// <summary>
        /// 渠道
        /// </summary>
        public int qd_id { get; set; }

        //调拨日期
        public DateTime? rq { get; set; }

        //制单人
        public string zdr { get; set; }

        //制单日期
        public DateTime? zdrq { get; set; }

        //备注
        public string bz { get; set; }

        public DateTime? created { get; set; }

        //是否结算
        public int is_js { get; set; }

        //折扣
        public string zk { get; set; }

        //积分额
        public decimal jgsd { get; set; }

        //发货方式
        public string fhlx_id { get; set; }

        //交货日期
        public DateTime? jhrq { get; set; }

        //业务员
        public int ywy_id { get; set; }

        //付款期限
        public DateTime? fkqx { get; set; }

        //是否发货
        public int is_ys { get; set; }

        //数量
        public int sl { get; set; }

        //金额
        public decimal je { get; set; }

        //是否店销
        public int is_dx { get; set; }
        //来源
        public string source { get; set; }

        //淘宝单号
        public string po_no { get; set; }

        //拣单号
        public string pick_no { get; set; }

        public string storage_no { get; set; }

        public string shdz_cyfs { get; set; }

        public string shdz_cydh { get; set; }

        //明细
        public List<PfxhdItemDetailItem> sku { get; set; }
    }

    /// <summary>
    /// This is one detail line of the document. dj and sl are int, so a price or quantity with a
    /// fractional part cannot be held here and must be a whole number.
    /// </summary>
    public class PfxhdItemDetailItem
    {
        public string sku { get; set; }
        public int dj { get; set; }
        public int sl { get; set; }
        public string goods_sn { get; set; }
        public string color_code { get; set; }
        public string size_code { get; set; }
    }
}
