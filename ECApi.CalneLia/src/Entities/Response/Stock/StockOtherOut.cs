using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// 杂出单
    /// </summary>
    [Serializable]
    public class StockOtherOut
    {
        /// <summary>
        /// 杂出单号|是
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 备注 |否
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// 审核状态（1为已审核）|是
        /// </summary>
        public int approve { get; set; }
        /// <summary>
        /// 单据状态（2 部分出库 1 完成出库）|是
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// 创建时间|是
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// 修改时间 （ 备注：当某个栏位在调用接口查询的时候不返回，默认传 null ）|否
        /// </summary>
        public DateTime? modify_date { get; set; }
        /// <summary>
        /// 审核时间 （ 备注：当某个栏位在调用接口查询的时候不返回，默认传 null ）|否
        /// </summary>
        public DateTime? approve_date { get; set; }
        /// <summary>
        /// 出库操作时间 （ 备注：当某个栏位在调用接口查询的时候不返回，默认传 null ）|否
        /// </summary>
        public DateTime? operate_date { get; set; }
        /// <summary>
        /// 出库仓库编码|是
        /// </summary>
        public string warehouse_code { get; set; }
        /// <summary>
        /// 操作人数量|否
        /// </summary>
        public string qty { get; set; }
        /// <summary>
        /// 操作人姓名|否
        /// </summary>
        public string approve_user_name { get; set; }
        /// <summary>
        /// 创建人姓名|否
        /// </summary>
        public string create_name { get; set; }
        /// <summary>
        /// 出库类型编码|是
        /// </summary>
        public string type_code { get; set; }
        /// <summary>
        /// 出库类型名称|是
        /// </summary>
        public string type_name { get; set; }
        /// <summary>
        /// 来源编码（关联的平台采购单 或 损益单编码）|是
        /// </summary>
        public string sourceorder_code { get; set; }
        /// <summary>
        /// 供应商编码|否
        /// </summary>
        public string from_no { get; set; }
        /// <summary>
        /// 详情列表|是
        /// </summary>
        public List<StockOtherOutDetailItem> details { get; set; }
    }
}
