using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ECApi.YonYou.Entities.Request
{
    /// <summary>
    /// 中间层请求：方法名取自类名（GetDispatchlistRequest -> GetDispatchlist），GET参数为有值的属性
    /// </summary>
    [Serializable]
    public class YonYouRequestBase : ApiRequest
    {
        /// <summary>
        /// Takes method from the runtime type's name with every "Request" removed, so
        /// GetBalanceRequest calls GetBalance.
        /// </summary>
        public YonYouRequestBase()
        {
            method = GetType().Name.Replace("Request", "");
        }

        /// <summary>
        /// Builds the query from the serialized properties that are not null and escapes each
        /// value. For example, ccuscode "A 1" gives "?ccuscode=A%201", and a request with no such
        /// properties gives an empty string.
        /// </summary>
        public override string getParameter()
        {
            string query = string.Join("&", JObject.FromObject(this).Properties()
                .Where(p => p.Value.Type != JTokenType.Null)
                .Select(p => p.Name + "=" + Uri.EscapeDataString(p.Value.ToString())));
            return query == "" ? "" : "?" + query;
        }
    }
}
