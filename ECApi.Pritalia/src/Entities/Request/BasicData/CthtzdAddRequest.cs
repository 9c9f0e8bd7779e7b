using System;
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    /// <summary>
    /// Uses the same service type, cgthtzd.add, as CgthtzdAddRequest, but sends CthtzdItem entries,
    /// whose detail lines also carry djbh.
    /// </summary>
    public class CthtzdAddRequest : ApiRequest
    {
        public CthtzdAddRequest()
        {
            serviceType = "cgthtzd.add";
        }

        /// <summary>
        /// This list is the payload.
        /// </summary>
        public List<CthtzdItem> cthtzdItems { get; set; }

        /// <summary>
        /// Serialised on each read.
        /// </summary>
        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(cthtzdItems);
            }

        }
    }

    /// <summary>
    /// 采购通知单
    /// </summary>
    public class CthtzdItem
    {
        /// <summary>
        /// 通知单编号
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
        public List<CthtzdSkuItem> sku { get; set; }

    }

    /// <summary>
    /// Return detail line; dj is an int.
    /// </summary>
    public class CthtzdSkuItem
    {

        /// <summary>
        /// 商品编码
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// 调拨单编号
        /// </summary>
        public string djbh { get; set; }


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
