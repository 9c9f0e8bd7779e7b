/*
 * A result whose data holds a JstRefreshToken. The expiry comes back as a string, so callers must
 * parse it before comparing it with a time.
 */
using System;

namespace ECApi.Jst.Entities.Response.BasicData
{
    [Serializable]
    public class RefreshTokenResponse : ApiResult
    {
        public JstRefreshToken data { get; set; }
    }

    [Serializable]
    public class JstRefreshToken
    {
        /// <summary>
        /// 会话过期时间
        /// </summary>
        public string expired_date { get; set; }
    }
}
