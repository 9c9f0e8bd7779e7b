using Newtonsoft.Json;
using System;

namespace ECApi.KingDee.Entities
{
    /// <summary>
    ///  API token 实例
    /// </summary>
    [Serializable]
    public class APIToken
    {
        /// <summary>
        /// ie账套Id
        /// </summary>
        public string LicenseId { get; set; }
        /// <summary>
        /// ie appkey
        /// </summary>
        public string AppKey { get; set; }
        /// <summary>
        /// 角色
        /// </summary>
        public string Roles { get; set; }
        /// <summary>
        /// 过期时间
        /// </summary>
        public int exp { get; set; }
        /// <summary>
        ///  Token
        /// </summary>
        public string Token { get; set; }
    }

    /// <summary>
    /// Connection settings for the accounting API: a base address and account credentials.
    /// </summary>
    public class EntitiesApiInfo
    {
        /// <summary>
        /// 地址
        /// </summary>
        public string URL { get; set; }
        /// <summary>
        /// 账套ID
        /// </summary>
        public string LicenseId { get; set; }
        public string AppKey { get; set; }
        /// <summary>
        /// This key is kept alongside the app key; handle it as a credential and keep it out of
        /// logs.
        /// </summary>
        public string SecretKey { get; set; }
        /// <summary>
        /// Token holds a token already issued, not one made here.
        /// </summary>
        public string Token { get; set; }
    }
}
