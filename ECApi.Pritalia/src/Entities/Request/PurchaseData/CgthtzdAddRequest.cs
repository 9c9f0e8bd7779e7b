using System;
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.PurchaseData
{
    /// <summary>
    /// Purchase return notice. ApiData sends only the item list.
    /// </summary>
    public class CgthtzdAddRequest : ApiRequest
    {
        public CgthtzdAddRequest()
        {
            serviceType = "cgthtzd.add";
        }

        /// <summary>
        /// 总数量，单据明细总数量
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// This list is the whole payload of the call.
        /// </summary>
        public List<CgthtzdItem> cgthtzdItems { get; set; }

        /// <summary>
        /// Serialised fresh on each read.
        /// </summary>
        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(cgthtzdItems);
            }

        }
    }

    /// <summary>
    /// One return notice. Its property names are the JSON keys.
    /// </summary>
    public class CgthtzdItem
    {
        /// <summary>
        /// 调拨单编号
        /// </summary>
        public string djbh { get; set; }

        /// <summary>
        /// 调出的仓库编码
        /// </summary>
        public string ckCode { get; set; }

        /// <summary>
        /// 制单人
        /// </summary>
        public string zdr { get; set; }

        //制单日期
        public DateTime zdrq { get; set; }

        //备注
        public string bz { get; set; }


        /// <summary>
        /// 供应商编码
        /// </summary>
        public string ghsCode { get; set; }

        /// <summary>
        /// 退货类型
        /// </summary>
        public string sub_type { get; set; }

        //单据明细
        public List<CgthtzdSkuItem> sku { get; set; }

    }

    /// <summary>
    /// Return detail line. dj is an int, so the price has no fractional part.
    /// </summary>
    public class CgthtzdSkuItem
    {

        /// <summary>
        /// 商品编码
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// 调拨价格
        /// </summary>
        public int dj { get; set; }

        /// <summary>
        /// 调拨数量
        /// </summary>
        public int sl { get; set; }

        /// <summary>
        /// 货号
        /// </summary>
        public string goods_sn { get; set; }

        /// <summary>
        /// 颜色编码
        /// </summary>
        public string color_code { get; set; }

        /// <summary>
        /// 尺码编码
        /// </summary>
        public string size_code { get; set; }
    }
}
