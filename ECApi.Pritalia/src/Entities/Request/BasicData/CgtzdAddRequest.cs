using System;
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    /// <summary>
    /// Purchase notice. Only cgtzdItems is sent.
    /// </summary>
    public class CgtzdAddRequest : ApiRequest
    {
        public CgtzdAddRequest()
        {
            serviceType = "cgtzd.add";
        }

        public List<CgtzdItem> cgtzdItems { get; set; }

        /// <summary>
        /// Serialised on each read.
        /// </summary>
        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(cgtzdItems);
            }

        }
    }

    /// <summary>
    /// 采购通知单
    /// </summary>
    public class CgtzdItem 
    {
        /// <summary>
        /// 调拨单编号
        /// </summary>
        public string djbh { get; set; }

        /// <summary>
        /// 调出的仓库编码
        /// </summary>
        public string warehouseCode { get; set; }

        /// <summary>
        /// 调入仓库供应商的供应商编码
        /// </summary>
        public string ghsCode { get; set; }

        /// <summary>
        /// 制单人
        /// </summary>
        public string zdr { get; set; }

        //制单日期
        public DateTime zdrq { get; set; }

        //备注
        public string bz { get; set; }

   

        /// <summary>
        /// 入库类型
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 是否需要质检标志 1-是，-1否
        /// </summary>
        public int requireQcFlag { get; set; }

        /// <summary>
        /// 子类型
        /// </summary>
        public string sub_type { get; set; }

        //单据明细
        public List<CgtzdSkuItem> sku { get; set; }
    }

    /// <summary>
    /// Detail line. It repeats djbh so each line can name its own document.
    /// </summary>
    public class CgtzdSkuItem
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
