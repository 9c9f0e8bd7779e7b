using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// 【供应商查询】
    /// </summary>
    [Serializable]
    public class SupplierResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 供应商列表
        /// </summary>
        public Supplier[] supplier_list { get; set; }
    }
}
