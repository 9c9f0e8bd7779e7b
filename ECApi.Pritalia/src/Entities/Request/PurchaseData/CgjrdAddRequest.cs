/*
 * Builds a "cgjrd.add" request. Its ApiData is the JSON of cgjrdItems, a list of inbound
 * documents. Each CgjrdItem carries its own document number, receiving warehouse, supplier code,
 * creation, making and delivery dates, remarks and sku lines.
 */
using System;
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.PurchaseData
{
    public class CgjrdAddRequest : ApiRequest
    {
        public CgjrdAddRequest()
        {
            serviceType = "cgjrd.add";
        }

        public List<CgjrdItem> cgjrdItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(cgjrdItems);
            }

        }
    }

    /// <summary>
    /// created, zdrq and jhrq are non-nullable DateTime, so a date that is never set holds
    /// DateTime.MinValue.
    /// </summary>
    public class CgjrdItem
    {
        /// <summary>
        /// 单据编号
        /// </summary>
        public string djbh { get; set; }

        /// <summary>
        /// 入库仓库
        /// </summary>
        public string ckCode { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        public string ghsCode { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime created { get; set; }

        /// <summary>
        /// 制单人
        /// </summary>
        public string zdr { get; set; }

        //制单日期
        public DateTime zdrq { get; set; }

        //交货日期
        public DateTime jhrq { get; set; }

        //备注
        public string bz { get; set; }

        //明细
        public List<CgjrdSkuItem> sku { get; set; }

    }

    /// <summary>
    /// Unlike the other detail lines, the quantity here is named number and there are no goods,
    /// color or size codes. dj is an int, so only whole prices fit.
    /// </summary>
    public class CgjrdSkuItem
    {

        /// <summary>
        /// 商品编码
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public int dj { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int number { get; set; }
    }
}
