using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Goods
{
    /// <summary>
    /// 商品规格对象
    /// </summary>
    [Serializable]
    public class GoodsSkuItem
    {
        #region 基础信息
        /// <summary>
        /// id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 规格编码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 规格名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 规格备注
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string bar_code { get; set; }
        /// <summary>
        /// 税收分、编码
        /// </summary>
        public string tax_no { get; set; }
        /// <summary>
        /// 供应商平台编码
        /// </summary>
        public string supplier_outerid { get; set; }
        #endregion
    }
}
