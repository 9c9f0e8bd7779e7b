/*
 * Row type for one logged API call, keyed by an identity AutoID, holding the interface name,
 * request and response bodies with their times, a success flag, error text, a branch and a bill
 * id.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// Only AutoID and ApiName are marked required, yet RequstTime, ResponseTime, IsSuccee and
    /// BranchId are non-nullable, so a row written without them holds DateTime.MinValue, false and
    /// 0 rather than null.
    /// </summary>
    [PK("AutoID",true)]
    public class GYAPILog
    {
        /// <summary>
        /// 自编号 
        /// </summary>
        [Field(true, Description = "自编号", IsRequired = true,IsIdentity =true)]
        public int AutoID { get; set; }

        /// <summary>
        /// 接口名称 
        /// </summary>
        [Field(true, Description = "接口名称", IsRequired = true)]
        public string ApiName { get; set; }

        /// <summary>
        /// 请求数据 
        /// </summary>
        [Field(true, Description = "请求数据")]
        public string RequstBody { get; set; }

        /// <summary>
        /// 请求时间 
        /// </summary>
        [Field(true, Description = "请求时间")]
        public DateTime RequstTime { get; set; }

        /// <summary>
        /// 响应数据 
        /// </summary>
        [Field(true, Description = "响应数据")]
        public string ResponseBody { get; set; }

        /// <summary>
        /// 响应时间 
        /// </summary>
        [Field(true, Description = "响应时间")]
        public DateTime ResponseTime { get; set; }

        /// <summary>
        /// 是否成功 
        /// </summary>
        [Field(true, Description = "是否成功")]
        public bool IsSuccee { get; set; }

        /// <summary>
        /// 异常信息 
        /// </summary>
        [Field(true, Description = "异常信息")]
        public string ExceptionMsg { get; set; }

        /// <summary>
        /// 机构编号 
        /// </summary>
        [Field(true, Description = "机构编号")]
        public long BranchId { get; set; }
        /// <summary>
        /// 单据编号 
        /// </summary>
        [Field(true, Description = "单据编号")]
        public string BillId { get; set; }
    }
}
