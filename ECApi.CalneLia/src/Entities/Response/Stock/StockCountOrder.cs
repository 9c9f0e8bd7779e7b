using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Stock
{
    /// <summary>
    /// Count sheet. Only create_date is non-nullable, so a missing create_date becomes
    /// DateTime.MinValue instead of null.
    /// </summary>
    [Serializable]
    public class StockCountOrder
    {
        ///<summary>
        ///盘点单编码|是
        /// </summary>
        public string code { get; set; }
        ///<summary>
        /// 是否扫描方式盘点|是
        /// </summary>
        public bool status { get; set; }
        ///<summary>
        /// 备注|否
        /// </summary>
        public string note { get; set; }
        ///<summary>
        /// 创建时间|是
        /// </summary>
        public DateTime create_date { get; set; }
        ///<summary>
        /// 修改时间 （ 备注：当某个栏位在调用接口查询的时候不返回，默认传 null ）|否
        /// </summary>
        public DateTime? modify_date { get; set; }
        ///<summary>
        /// 审核时间 （ 备注：当某个栏位在调用接口查询的时候不返回，默认传 null ）|否
        /// </summary>
        public DateTime? approve_date { get; set; }
        ///<summary>
        /// 盘点仓库编码|是
        /// </summary>
        public string warehouse_code { get; set; }
        ///<summary>
        /// 商品类型 1正常 2故障|否
        /// </summary>
        public string type_name { get; set; }
        ///<summary>
        /// 盘点商品 1全部 2部分|是
        /// </summary>
        public int item_type { get; set; }
        ///<summary>
        /// 商品明细列表|是
        /// </summary>
        public List<StockCountOrderBreakeven> details { get; set; }
    }
}
