/*
 * Base object for a call to the remote interface, holding the endpoint, the partner credentials,
 * the method name and a local bill id. Assigning BranchId loads that branch's connection settings
 * onto the request in one step.
 */
using ECApi.Base.SqlEntity;
using ECApi.Jst;
using ECApi.Jst.Utilities;
using System;

namespace ECApi.Jst.Entities
{
    /// <summary>
    /// 交换请求基本对象
    /// </summary>
    [Serializable()]
    public class ApiRequest
    {
        /// <summary>
        /// Backing value for BranchId; the setter stores it only after the credentials have been
        /// copied.
        /// </summary>
        private long _BranchId;
        public ApiRequest()
        {

        }
        /// <summary>
        /// 聚水潭接口链接
        /// </summary>
        public string JstURL { get; set; }
        /// <summary>
        /// 合作方编号	
        /// </summary>
        public string partnerid { get; set; }
        /// <summary>
        /// 合作方秘钥
        /// </summary>
        public string patrnerkey { get; set; }
        /// <summary>
        /// 访问授权码	
        /// </summary>
        public string token { get; set; }
        /// <summary>
        /// 方法名称
        /// </summary>
        public string method { get; set; }
        public long BranchId
        {
            get
            {
                return _BranchId;
            }
            set
            {
                // Looks up the branch's settings and overwrites partnerid, patrnerkey, token and
                // JstURL. Any values set by hand before assigning BranchId are replaced, so set
                // BranchId first.
                EntitiesApiInfo sApiInfo = CommonAttribute.GetApiInfo(value);
                this.partnerid = sApiInfo.partnerid;
                this.patrnerkey = sApiInfo.patrnerkey;
                this.token = sApiInfo.token;
                this.JstURL = sApiInfo.JstURL;
                _BranchId = value;
            }
        }
        public string BillId { get; set; }
    }

}
