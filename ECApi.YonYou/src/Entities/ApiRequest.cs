/*
 * Base request whose JsonIgnore routing fields stay out of the JSON, so getParameter serializes
 * only the data fields a subclass adds.
 */
using System;
using Newtonsoft.Json;

namespace ECApi.YonYou.Entities
{
    /// <summary>
    /// 中间层请求基本对象
    /// </summary>
    [Serializable]
    public class ApiRequest
    {
        /// <summary>
        /// 方法名称，接在接口地址之后
        /// </summary>
        [JsonIgnore]
        public string method { get; set; }

        [JsonIgnore]
        public long BranchId { get; set; }

        [JsonIgnore]
        public virtual string BillId { get; set; }

        /// <summary>
        /// 请求参数：POST时为请求体
        /// </summary>
        public virtual string getParameter()
        {
            // Serializes the runtime type's public properties, not only the ones declared on this
            // class.
            return JsonConvert.SerializeObject(this);
        }
    }
}
