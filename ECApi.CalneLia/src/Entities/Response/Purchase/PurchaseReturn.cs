using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Purchase
{
    /// <summary>
    /// 采购退单对象
    /// </summary>
    [Serializable]
    public class PurchaseReturn
    {
        /// <summary>
        /// 采购单编码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// 审核日期
        /// </summary>
        public DateTime? approve_date { get; set; }
        /// <summary>
        /// 仓库编码
        /// </summary>
        public string warehouse_code { get; set; }
        /// <summary>
        /// 仓库名称
        /// </summary>
        public string warehouse_name { get; set; }
        /// <summary>
        /// 供应商编码
        /// </summary>
        public string supplier_code { get; set; }
        /// <summary>
        /// 供应商名称
        /// </summary>
        public string supplier_name { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string create_name { get; set; }
        
        /// <summary>
        /// 明细
        /// </summary>
        public PurchaseReturnItem[] details { get; set; }
    }
}
