using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// 收货信息
    /// </summary>
    [Serializable]
    public class receive_info
    {
        /// <summary>
        /// 收货人|是
        /// </summary>
        public string receiver { get; set; }
        /// <summary>
        /// 手机|是
        /// </summary>
        public string phone { get; set; }
        /// <summary>
        /// 详细地址|是
        /// </summary>
        public string address { get; set; }
        /// <summary>
        /// 地区|是
        /// </summary>
        public string area { get; set; }
        /// <summary>
        /// 固定电话|是
        /// </summary>
        public string tel { get; set; }
    }
}
