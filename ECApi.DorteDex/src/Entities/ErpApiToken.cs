/*
 * Database-mapped row holding the WMS credentials, endpoint URL and cached token;
 * CommonAttribute.GetApiInfo loads it by ApiType and writes back a refreshed Token and exp.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;

namespace ECApi.DorteDex.Entities
{
    [PK("AutoId", true)]
    public class ErpApiToken
    {
        [Field(true, IsIdentity = true, IsRequired = true)]
        public long AutoId { get; set; }
        [Field(true, IsRequired = true)]
        public string LicenseId { get; set; }
        [Field(true, IsRequired = true)]
        public string AppKey { get; set; }
        [Field(true, IsRequired = true)]
        public string SecretKey { get; set; }
        /// <summary>
        /// Expiry read through APITime.GetDateTimeFrom1970Ticks; a value not later than now
        /// triggers a token refresh.
        /// </summary>
        [Field(true, IsRequired = true)]
        public int exp { get; set; }
        [Field(true, IsRequired = true)]
        public string Token { get; set; }//通行证
        [Field(true, Description = "接口类型")]
        public string ApiType { get; set; }
        [Field(true, Description = "Url")]
        public string Url { get; set; }
    }
}
