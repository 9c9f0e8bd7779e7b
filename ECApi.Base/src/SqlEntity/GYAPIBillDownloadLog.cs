/*
 * Row type for one logged bill download, mapped to a table through the ComradeSoft PK and Field
 * attributes. It records the module, bill code, body, type and id, a success flag with error text,
 * the time, a quantity and the source platform, and is keyed by an identity AutoId.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    [PK("AutoId",true)]
    public class GYAPIBillDownloadLog
    {
        /// <summary>
        /// 自编号 
        /// </summary>
        [Field(true, Description = "自编号",IsIdentity =true, IsRequired = true)]
        public int AutoId { get; set; }
        [Field(true, Description = "模块编号",IsRequired =true)]
        public string ModuleId { get; set; }
        [Field(true, Description = "模块单号")]
        public string ModuleCode { get; set; }
        [Field(true, Description = "模块内容")]
        public string ModuleBody { get; set; }
        [Field(true, Description = "单据类型")]
        public string BillType { get; set; }
        [Field(true, Description = "单据说明")]
        public string BillSummary { get; set; }
        [Field(true)]
        public string BillId { get; set; }
        [Field(true)]
        public string ExceptionMsg { get; set; }
        /// <summary>
        /// Only AutoId, ModuleId and IsSuccee are marked required; IsSuccee is a plain bool, so a
        /// row built without setting it reads as false.
        /// </summary>
        [Field(true,IsRequired =true)]
        public bool IsSuccee { get; set; }
        [Field(true)]
        public DateTime? DownloadTime { get; set; }
        [Field(true,Description ="数量")]
        public decimal? Quantity { get; set; }
        [Field(true, Description = "单据来源")]
        public string PlatformType { get; set; }
    }
}
