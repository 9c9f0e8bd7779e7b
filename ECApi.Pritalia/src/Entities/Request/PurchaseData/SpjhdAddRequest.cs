using System;
using System.Collections.Generic;

namespace ECApi.Pritalia.Entities.Request.PurchaseData
{
    /// <summary>
    /// Goods receipt. It has no ApiData override, so the fields go on the request object itself.
    /// </summary>
    public class SpjhdAddRequest : ApiRequest
    {
        public SpjhdAddRequest()
        {
            serviceType = "spjhd.add";
        }
        /// <summary>
        /// 单据编号
        /// </summary>
        public string djbh { get; set; }

        /// <summary>
        /// 仓库编码
        /// </summary>
        public string warehouseCode { get; set; }
        /// <summary>
        /// 供应商编码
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
        /// Detail lines; dj and sl are ints.
        /// </summary>
        public List<SpjhdSkuItem> sku { get; set; }
    }
    /// <summary>
    /// Detail line in the same shape as the other transfer detail classes.
    /// </summary>
    public class SpjhdSkuItem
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
