/*
 * Base for request payloads. Its four members are marked JsonIgnore, so they carry routing and
 * bookkeeping only, and ApiData sends the fields that subclasses declare.
 */
using System;
namespace ECApi.Pritalia.Entities
{
    using ECApi.Base;
    using Newtonsoft.Json;
    using ComradeSoft.Common;
    using Newtonsoft.Json.Linq;

    [Serializable]
    public class ApiRequest
    {
        /// <summary>
        /// 请求的方法名
        /// </summary>
        [JsonIgnore]
        public string serviceType { get; set; }

        [JsonIgnore]
        public string billId { get; set; }

        [JsonIgnore]
        public long BranchId { get; set; }

        [JsonIgnore]
        public virtual string ApiData
        {
            get
            {
                // Serializes the runtime object, so the properties of the derived class are
                // included.
                return JsonHelper.SerializeObject(this);
            }
        }
    }
}
