using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.BasicData
{
    /// <summary>
    /// 【仓库查询】
    /// </summary>
    [Serializable]
    public class WarehouseResponse : GyJsonResult
    {
        /// <summary>
        /// 总数量
        /// </summary>
        public int total { get; set; }
        /// <summary>
        /// 获取仓库列表
        /// </summary>
        public Warehouse[] warehouses { get; set; }
    }
}
