/*
 * ccuscode goes out as a query parameter only when it is not null.
 */
using System;

namespace ECApi.YonYou.Entities.Request
{
    /// <summary>
    /// 客户应收余额；ccuscode 为空时取全部客户
    /// </summary>
    [Serializable]
    public class GetBalanceRequest : YonYouRequestBase
    {
        public string ccuscode { get; set; }
    }
}
