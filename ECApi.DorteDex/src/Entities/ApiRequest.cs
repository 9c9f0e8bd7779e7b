/*
 * Base for the WMS push requests: it carries the method name, bill id and branch id that
 * RequestUtility.PostGetJson sends and logs, plus the ApiData body.
 */
using ComradeSoft.Common;
using Newtonsoft.Json;
using System;

namespace ECApi.DorteDex.Entities
{
    /// <summary>
    /// Api请求的入参类
    /// </summary>
    [Serializable]
    public class ApiRequest
    {
        /// <summary>
        /// 请求类型
        /// </summary>
        [JsonIgnore]
        public string serviceType { get; set; }
        /// <summary>
        /// 请求单ID
        /// </summary>
        [JsonIgnore]
        public string billId { get; set; }
        /// <summary>
        /// 请求账套
        /// </summary>
        [JsonIgnore]
        public long BranchId { get; set; }

        /// <summary>
        /// 请求数据
        /// </summary>
        [JsonIgnore]
        public virtual string ApiData
        {
            get
            {
                // The default body is this object serialized to JSON; the request types shown
                // override it to send one string field instead.
                return JsonHelper.SerializeObject(this);
            }
        }
    }
}
