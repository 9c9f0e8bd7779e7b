using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Purchase
{
    /// <summary>
    /// 采购进货单对象
    /// </summary>
    [Serializable]
    public class PurchaseArrive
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
        /// 修改日期
        /// </summary>
        public DateTime? modify_date { get; set; }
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
        /// 订单类型
        /// </summary>
        public string order_type { get; set; }
        /// <summary>
        /// 采购单编码
        /// </summary>
        public string purchase_code { get; set; }
        /// <summary>
        /// 是否已作废
        /// </summary>
        public int cancel { get; set; }
        /// <summary>
        /// 是否已记账
        /// </summary>
        public int account { get; set; }
        /// <summary>
        /// 记账时间
        /// </summary>
        public DateTime? account_date { get; set; }
        /// <summary>
        /// 明细
        /// </summary>
        public PurchaseArriveItem[] details { get; set; }
    }
}
