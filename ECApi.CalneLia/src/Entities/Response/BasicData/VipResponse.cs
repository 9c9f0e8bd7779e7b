using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// 用户vip.list.query Response
    /// </summary>
    [Serializable]
    public class VipResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// VIP列表
        /// </summary>
        public Vip[] vips { get; set; }
    }
}
