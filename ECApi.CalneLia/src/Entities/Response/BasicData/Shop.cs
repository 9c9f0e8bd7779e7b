using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// shop.query Response
    /// </summary>
    [Serializable]
    public class Shop
    {
        /// <summary>
        /// String id; keep it as text, not as a number.
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 平台昵称
        /// </summary>
        public string nick { get; set; }
        /// <summary>
        /// 店铺编码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 店铺名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime modify_date { get; set; }
        /// <summary>
        /// 店铺类型
        /// </summary>
        public string type_name { get; set; }
    }
}
