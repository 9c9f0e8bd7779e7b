// Stand-in for the Qimen cloud SDK (QimenCloud.Api): the client. It posts a request the way the Qimen
// API asks (system parameters method, app_key, timestamp, format, v, sign_method, target_app_key,
// session and sign in the query string, the request's own parameters as a form body; sign = upper-case
// hex MD5 of secret + every name and value sorted by name + secret) and reads the JSON reply.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace QimenCloud.Api
{
    public interface IQimenCloudClient
    {
        T Execute<T>(IQimenCloudRequest<T> request) where T : QimenCloudResponse;

        T Execute<T>(IQimenCloudRequest<T> request, string session) where T : QimenCloudResponse;
    }

    public class DefaultQimenCloudClient : IQimenCloudClient
    {
        private static readonly HttpClient http = new HttpClient();
        private readonly string url;
        private readonly string appKey;
        private readonly string appSecret;

        public DefaultQimenCloudClient(string url, string appKey, string appSecret)
        {
            this.url = url;
            this.appKey = appKey;
            this.appSecret = appSecret;
        }

        public T Execute<T>(IQimenCloudRequest<T> request) where T : QimenCloudResponse
        {
            return Execute(request, null);
        }

        public T Execute<T>(IQimenCloudRequest<T> request, string session) where T : QimenCloudResponse
        {
            var given = new Dictionary<string, string>
            {
                { "method", request.GetApiName() },
                { "app_key", appKey },
                { "timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") },
                { "format", "json" },
                { "v", "2.0" },
                { "sign_method", "md5" },
                { "target_app_key", request.GetTargetAppKey() },
                { "session", session }
            };
            var system = given.Where(p => !string.IsNullOrEmpty(p.Value)).ToDictionary(p => p.Key, p => p.Value);
            var app = (request.GetParameters() ?? new Dictionary<string, string>())
                .Where(p => p.Value != null).ToDictionary(p => p.Key, p => p.Value);
            system["sign"] = Sign(system.Concat(app));

            string requestUrl = url + (url.Contains("?") ? "&" : "?")
                + string.Join("&", system.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
            string body;
            using (var content = new FormUrlEncodedContent(app))
            using (var reply = http.PostAsync(requestUrl, content).GetAwaiter().GetResult())
            {
                body = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }

            JObject root = JObject.Parse(body);
            // The reply's fields may stand inside one wrapper object ("response" or "<name>_response").
            var props = root.Properties().ToList();
            if (props.Count == 1 && props[0].Value is JObject inner
                && (props[0].Name == "response" || props[0].Name.EndsWith("_response")))
                root = inner;
            T response = root.ToObject<T>();
            response.Body = body;
            response.RequestUrl = requestUrl;
            return response;
        }

        private string Sign(IEnumerable<KeyValuePair<string, string>> parameters)
        {
            var text = new StringBuilder(appSecret);
            foreach (var p in parameters.OrderBy(p => p.Key, StringComparer.Ordinal))
                text.Append(p.Key).Append(p.Value);
            text.Append(appSecret);
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text.ToString()));
            return Convert.ToHexString(hash);
        }
    }
}
