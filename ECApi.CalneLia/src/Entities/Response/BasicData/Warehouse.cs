using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// 仓库对象
    /// </summary>
    [Serializable]
    public class Warehouse
    {
        ///<summary>
        /// 唯一标识符
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 显示值 字符串(name) 仓库名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 物理地址 字符串(address) 地址
        /// </summary>
        public string address { get; set; }
        /// <summary>
        /// 备注 字符串(note) 备注
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// 创建时间 日期(create_date) 创建时间
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// 修改时间 日期(modify_date) 修改时间
        /// </summary>
        public DateTime modify_date { get; set; }
        /// <summary>
        /// 联系人名称
        /// </summary>
        public string contact_name { get; set; }
        /// <summary>
        /// 联系人固定电话
        /// </summary>
        public string contact_phone { get; set; }
        /// <summary>
        /// 联系人手机
        /// </summary>
        public string contact_mobile { get; set; }
        /// <summary>
        /// 类别
        /// </summary>
        public string type_name { get; set; }
        /// <summary>
        /// 地区
        /// </summary>
        public string area_name { get; set; }
    }
}
