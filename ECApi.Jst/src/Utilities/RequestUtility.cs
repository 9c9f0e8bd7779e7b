/*
 * Sends a request to the platform's open API. GetBody turns the request's own fields into the JSON
 * body, and PostGetJson builds the signed query string and calls HttpPost on one shared client.
 * PostGetJson then logs the call and reads the reply twice: once as ApiResult to judge success,
 * and once as the caller's type.
 */
using ECApi.Base;
using ECApi.Jst.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace ECApi.Jst.Utilities
{
    /// <summary>
    /// 聚水潭开放接口 请求类
    /// </summary>
    public class RequestUtility
    {
        /// <summary>
        /// One client is shared by every call, so its one-minute timeout is fixed when the class
        /// first loads.
        /// </summary>
        static readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromMilliseconds(CommonAttribute.TIMEOUT) };

        /// <summary>
        /// These settings drop null fields and write dates in the yyyy-MM-dd HH:mm:ss pattern, both
        /// when the request is turned into a JObject and when the body is written out.
        /// </summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateFormatString = "yyyy-MM-dd HH:mm:ss"
        };

        /// <summary>
        /// Posts the request's body to JstURL with method, partnerid, token, ts and sign in the query
        /// (sign = md5(method + partnerid + "token" + token + "ts" + ts + patrnerkey)), logs the call
        /// to GYAPILog and reads the reply into T.
        /// </summary>
        public static T PostGetJson<T>(ApiRequest apiRequest)
        {
            string request = GetBody(apiRequest);
            // Unix seconds are taken once per call, and the same ts string goes into both the sign
            // and the query, so the two always match.
            string ts = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            string sign = Md5(apiRequest.method + apiRequest.partnerid + "token" + apiRequest.token + "ts" + ts + apiRequest.patrnerkey);
            // An address that already has a query gets '&' and any other address gets '?'; the
            // sign is lowercase hex, so it needs no escaping.
            string url = apiRequest.JstURL + (("" + apiRequest.JstURL).Contains("?") ? "&" : "?")
                + "method=" + Uri.EscapeDataString(apiRequest.method) + "&partnerid=" + Uri.EscapeDataString("" + apiRequest.partnerid)
                + "&token=" + Uri.EscapeDataString("" + apiRequest.token) + "&ts=" + ts + "&sign=" + sign;

            string responseData = HttpPost(request, url);
            ApiResult result = JsonConvert.DeserializeObject<ApiResult>(responseData);
            // Success means a reply that parsed and has code 0; only a failed call logs msg as its
            // error text.
            bool isSuccess = result != null && result.code == 0;

            //记录请求日志
            ECApiUtils.SaveLog(apiRequest.method, apiRequest.BillId, request, responseData, isSuccess, isSuccess ? "" : (result == null ? "" : result.msg), apiRequest.BranchId);
            return JsonConvert.DeserializeObject<T>(responseData);
        }

        /// <summary>
        /// The request's own fields without the base's ones; NoNameData goes out bare.
        /// </summary>
        static string GetBody(ApiRequest apiRequest)
        {
            JObject jo = JObject.FromObject(apiRequest, JsonSerializer.Create(settings));
            foreach (var p in typeof(ApiRequest).GetProperties())
                jo.Remove(p.Name);
            JToken body = jo.ContainsKey("NoNameData") ? jo["NoNameData"] : jo;
            return JsonConvert.SerializeObject(body, settings);
        }

        static string Md5(string text)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>
        /// POST方式
        /// </summary>
        public static string HttpPost(string Postdata, string url)
        {
            using (var content = new StringContent(Postdata, Encoding.UTF8, "application/json"))
            using (var response = client.PostAsync(url, content).GetAwaiter().GetResult())
            {
                return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
    }
}
