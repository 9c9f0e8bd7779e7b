using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// 【店铺查询】
    /// </summary>
    [Serializable]
    public class ShopResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 获取店铺列表
        /// </summary>
        public Shop[] shops { get; set; }
    }
}
