/*
 * Request header shared by the API calls: app key, session key, method name, company ID, bill
 * number and current path. Assigning BranchId also fills appkey and sessionkey from the API
 * settings for that company.
 */
using System;
using ECApi.CalneLia.Utilities;

namespace ECApi.CalneLia.Entities
{
    /// <summary>
    /// apiclient 请求信息
    /// </summary>
    [Serializable]
    public class GyJsonRequest
    {
        private long _BranchId = 0;

        public GyJsonRequest()
        {

        }

        /// <summary>
        /// 应用key
        /// </summary>
        public string appkey { get; set; }

        /// <summary>
        /// 具体权限
        /// </summary>
        public string sessionkey { get; set; }

        /// <summary>
        /// 方法
        /// </summary>
        public string method { get; set; }

        /// <summary>
        /// 公司ID
        /// </summary>
        public long BranchId
        {
            get
            {
                return _BranchId;
            }
            // Looks up the settings for the new company and overwrites appkey and sessionkey, so
            // any values set on them before this assignment are replaced. The backing field is
            // stored only after the lookup returns.
            set
            {
                var entitiesApiInfo = CommonAttribute.GetApiInfo(value);
                this.appkey = entitiesApiInfo.Appkey;
                this.sessionkey = entitiesApiInfo.Sessionkey;
                _BranchId = value;
            }
        }

        /// <summary>
        /// 单据编号
        /// </summary>
        public string BillId { get; set; }

        /// <summary>
        /// 当前路径
        /// </summary>
        public string CurrPath { get; set; }

    }
}
