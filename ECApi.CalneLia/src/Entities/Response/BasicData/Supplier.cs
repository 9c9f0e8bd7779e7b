using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// 供应商对象
    /// </summary>
    [Serializable]
    public class Supplier
    {
        /// <summary>
        /// Supplier key referenced by supplier_code on purchase and goods records. Note that del is
        /// a string, not a bool.
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string address { get; set; }
        /// <summary>
        /// 禁用
        /// </summary>
        public string del { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime modify_date { get; set; }
        /// <summary>
        /// 联系人名称
        /// </summary>
        public string contact_name { get; set; }
        /// <summary>
        /// 固定电话
        /// </summary>
        public string contact_phone { get; set; }
        /// <summary>
        /// 手机
        /// </summary>
        public string contact_mobile { get; set; }
        /// <summary>
        /// 传真
        /// </summary>
        public string contact_fax { get; set; }
        /// <summary>
        /// qq
        /// </summary>
        public string contact_qq { get; set; }
        /// <summary>
        /// 旺旺
        /// </summary>
        public string contact_ww { get; set; }
        /// <summary>
        /// 供应商类别
        /// </summary>
        public string type_name { get; set; }
    }
}
