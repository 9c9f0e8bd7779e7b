/*
 * Request object whose constructor only sets the inherited method field to "refresh.token".
 */
using System;

namespace ECApi.Jst.Entities.Request.BasicData
{
    /// <summary>
    /// 刷新token
    /// </summary>
    [Serializable]
    public class RefreshTokenRequest : ApiRequest
    {
        public RefreshTokenRequest()
        {
            method = "refresh.token";
        }
    }
}
