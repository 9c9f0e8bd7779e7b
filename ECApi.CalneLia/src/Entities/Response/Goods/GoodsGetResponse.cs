using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Goods
{
    /// <summary>
    /// 商品列表
    /// </summary>
    [Serializable]
    public class GoodsGetResponse : GyJsonResult
    {
        /// <summary>
        /// 总数
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 商品列表
        /// </summary>
        public GoodsItem[] items { get; set; }
    }
}
