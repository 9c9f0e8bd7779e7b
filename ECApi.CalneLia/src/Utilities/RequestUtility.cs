using ECApi.Base;
using ECApi.CalneLia.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace ECApi.CalneLia.Utilities
{
    /// <summary>
    /// Posts a request to the branch's Guanyi open API and logs each call to GYAPILog.
    /// </summary>
    public class RequestUtility
    {
        static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        static readonly IsoDateTimeConverter dateFormat = new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" };

        /// <summary>
        /// The request goes as one flat JSON object with its sign; a failed call comes back as
        /// success=false with the reason in errorDesc.
        /// </summary>
        public static T PostGetJson<T>(GyJsonRequest request) where T : GyJsonResult, new()
        {
            string body = "", responseData = "";
            T result;
            try
            {
                EntitiesApiInfo apiInfo = CommonAttribute.GetApiInfo(request.BranchId);
                body = GetSignedBody(request, apiInfo.Secret);
                using (var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(CommonAttribute.TIMEOUT) })
                    responseData = client.PostAsync(apiInfo.GYURL, new StringContent(body, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
                result = JsonConvert.DeserializeObject<T>(responseData) ?? throw new Exception("管易接口无返回");
            }
            catch (Exception ex)
            {
                result = new T { success = false, errorDesc = (ex.InnerException ?? ex).Message };
            }
            result.requestMethod = request.method;
            ECApiUtils.SaveLog(request.method, request.BillId, body, responseData, result.success, result.success ? "" : result.errorDesc, request.BranchId);
            return result;
        }

        /// <summary>
        /// sign = MD5(secret + json + secret) in upper-case hex, over the request without sign.
        /// </summary>
        public static string GetSignedBody(GyJsonRequest request, string secret)
        {
            var json = JObject.FromObject(request, serializer);
            json.Remove(nameof(GyJsonRequest.BranchId));
            json.Remove(nameof(GyJsonRequest.BillId));
            json.Remove(nameof(GyJsonRequest.CurrPath));
            string text = json.ToString(Formatting.None, dateFormat);
            json["sign"] = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(secret + text + secret)));
            return json.ToString(Formatting.None, dateFormat);
        }
    }
}
