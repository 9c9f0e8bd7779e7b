using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// 用户vip.add和vip.update Response
    /// </summary>
    [Serializable]
    public class Vip
    {
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime created { get; set; }
        /// <summary>
        /// qq
        /// </summary>
        public string qq { get; set; }
        /// <summary>
        /// ww
        /// </summary>
        public string ww { get; set; }
        /// <summary>
        /// vip编码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// vip名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string email { get; set; }
        /// <summary>
        /// 真实姓名
        /// </summary>
        public string realName { get; set; }
        /// <summary>
        /// 店铺名称
        /// </summary>
        public string shop_name { get; set; }
        /// <summary>
        /// Free text level; not parsed into a number.
        /// </summary>
        public string level { get; set; }
        /// <summary>
        /// 用户来源
        /// </summary>
        public string source { get; set; }
        /// <summary>
        /// 生日
        /// </summary>
        public DateTime? birthday { get; set; }
        /// <summary>
        /// 是否为代理商
        /// </summary>
        public bool? agent { get; set; }
        /// <summary>
        /// 身份证号码
        /// </summary>
        public string IdCard { get; set; }
        /// <summary>
        /// 收货地址信息
        /// </summary>
        public receive_info[] receive_infos { get; set; }
    }
}
