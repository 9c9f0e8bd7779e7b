/*
 * Request for "syncKc" carrying one warehouse code and a list of stock rows. ApiData is not
 * overridden, so the payload is an object holding ckdm and kc_data.
 */
namespace ECApi.Pritalia.Entities.Request.StockData
{
    using Newtonsoft.Json;
    using ECApi.Base;
    using ECApi.Pritalia.Entities.Response;
    using System.Collections.Generic;

    public class SyncKcRequest : ApiRequest
    {
        public SyncKcRequest()
        {
            base.serviceType = "syncKc";
        }
        /// <summary>
        /// 仓库代码
        /// </summary>
        public string ckdm { get; set; }

        /// <summary>
        /// Each row names a product, a size, a colour and a SKU with its stock count sl. Note that
        /// gg1dm holds the size and gg2dm the colour.
        /// </summary>
        public List<SyncKcItem> kc_data { get; set; }
    }

    public class SyncKcItem
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        public string spdm { get; set; }

        /// <summary>
        /// 尺码编号
        /// </summary>
        public string gg1dm { get; set; }

        /// <summary>
        /// 颜色编码
        /// </summary>
        public string gg2dm { get; set; }

        /// <summary>
        /// SKU编码
        /// </summary>
        public string skuCode { get; set; }

        /// <summary>
        /// 库存实数
        /// </summary>
        public int sl { get; set; }

    }
}
