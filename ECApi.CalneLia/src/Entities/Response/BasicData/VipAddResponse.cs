using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// 添加VIP
    /// </summary>
    [Serializable]
    public class VipAddResponse : GyJsonResult
    {
        /// <summary>
        /// vipId
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 店铺编码
        /// </summary>
        public string shop_code { get; set; }
    }
}
