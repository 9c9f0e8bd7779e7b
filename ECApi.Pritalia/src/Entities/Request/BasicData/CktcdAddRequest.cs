using System;
using System.Collections.Generic;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    /// <summary>
    /// Warehouse return document. thrq and rq are strings, while zdrq is a non-nullable DateTime.
    /// </summary>
    public class CktcdAddRequest : ApiRequest
    {
        public CktcdAddRequest()
        {
            serviceType = "cktcd.add";
        }
        /// <summary>
        /// 调拨单编号
        /// </summary>
        public string djbh { get; set; }

        /// <summary>
        /// 退库调出仓库
        /// </summary>
        public string warehouseCode { get; set; }

        /// <summary>
        /// 退库供应商编码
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

        //退库日期
        public string thrq { get; set; }
        //交货日期
        public string rq { get; set; }

        /// <summary>
        /// Detail lines with int price and int quantity.
        /// </summary>
        public List<CktcdSkuItem> sku { get; set; }
    }

    /// <summary>
    /// Detail line; dj is an int.
    /// </summary>
    public class CktcdSkuItem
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
