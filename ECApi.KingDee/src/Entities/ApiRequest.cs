using Newtonsoft.Json;
using System;

namespace ECApi.KingDee.Entities
{
    /// <summary>
    /// 接口请求实体
    /// </summary>
    [Serializable]
    public class ApiRequest
    {
        /// <summary>
        /// 接口类型
        /// </summary>
        [JsonIgnore]
        public string serviceType { get; set; }
        /// <summary>
        /// 单据ID
        /// </summary>
        [JsonIgnore]
        public string billId { get; set; }

        /// <summary>
        /// 实例ID
        /// </summary>
        [JsonIgnore]
        public Int64 BranchId { get; set; }
        /// <summary>
        /// 接口数据
        /// </summary>
        [JsonIgnore]
        public virtual string ApiData { get; set; }
    }
}
