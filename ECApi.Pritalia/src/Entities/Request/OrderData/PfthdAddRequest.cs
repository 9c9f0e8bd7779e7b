/*
 * Describes a "pfthd.add" return document. The header holds a document number, source and target
 * warehouse codes, supplier and customer codes, the maker, dates, a decimal discount rate and
 * remarks, plus a sku list of PfthdItemDetailItem lines. It does not override ApiData, so its
 * fields reach the service through whatever the base ApiRequest does with them. rq and zdrq are
 * nullable DateTime while thrq is a string, so the return date in thrq is passed in whatever text
 * form the caller gives it.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Pritalia.Entities.Request.OrderData
{
    public class PfthdAddRequest : ApiRequest
    {
        public PfthdAddRequest()
        {
            serviceType = "pfthd.add";
        }

        /// <summary>
        /// 退货单
        /// </summary>
        public string djbh { get; set; }

        /// <summary>
        /// 退库出来仓库
        /// </summary>
        public string warehouseCode { get; set; }

        /// <summary>
        /// 退库入库仓
        /// </summary>
        public string ckCode { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        public string ghsCode { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        public string khCode { get; set; }

        //制单人
        public string zdr { get; set; }

        //制单日期
        public DateTime? zdrq { get; set; }

        //退货日期
        public DateTime? rq { get; set; }
        
        //零售折扣率
        public decimal zk { get; set; }

        //备注
        public string bz { get; set; }

        //创建时间
        public DateTime? created { get; set; }

        //退库日期
        public string thrq { get; set; }

        //核算价格
        public string jgsd { get; set; }

        //明细
        public List<PfthdItemDetailItem> sku { get; set; }
    }

    /// <summary>
    /// dj and sl are int, so each detail line holds only whole-number prices and quantities.
    /// </summary>
    public class PfthdItemDetailItem
    {
        public string sku { get; set; }
        public int dj { get; set; }
        public int sl { get; set; }
        public string goods_sn { get; set; }
        public string color_code { get; set; }
        public string size_code { get; set; }
    }
}
