// Stand-in for the maker's cloud gateway client (Comradesoft.Cloud.API.Helper), which can't be had.
// Own code, written from its callers in ECApi.KingDee and ECApi.DorteDex:
// - APISignature.SignToRequest: Sign = lowercase hex HMAC-SHA256, keyed with the UTF-8 secret key,
//   of LicenseId, AppKey, Method, TimeStamp, Token and ReqBody joined with '\n' (null as "").
// - APIClient.DoPost: POSTs the JSON text to the URL over HttpClient and returns the reply's text.
//   When the environment variable ECAPI_PLATFORM_URL is set (e.g. "http://127.0.0.1:5000"), its
//   scheme, host and port replace the URL's, so a fixed placeholder address reaches this machine.
// - APITime.GetDateTimeFrom1970Ticks: seconds since 1970-01-01 UTC as a local time.
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Comradesoft.Cloud.API.Entity;

namespace Comradesoft.Cloud.API.Helper
{
    public static class APISignature
    {
        public static string SignToRequest(APIRequest request, string secretKey)
        {
            string text = string.Join("\n", request.LicenseId ?? "", request.AppKey ?? "", request.Method ?? "",
                request.TimeStamp ?? "", request.Token ?? "", request.ReqBody ?? "");
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey ?? "")))
                return Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
        }
    }

    public static class APIClient
    {
        private static readonly HttpClient Http = new HttpClient();

        public static string DoPost(string json, string url)
        {
            string platform = Environment.GetEnvironmentVariable("ECAPI_PLATFORM_URL");
            if (!string.IsNullOrEmpty(platform))
                url = new Uri(new Uri(platform), new Uri(url).PathAndQuery).ToString();
            using (var content = new StringContent(json ?? "", Encoding.UTF8, "application/json"))
            using (HttpResponseMessage reply = Http.PostAsync(url, content).GetAwaiter().GetResult())
            {
                reply.EnsureSuccessStatusCode();
                return reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            }
        }
    }

    public static class APITime
    {
        public static DateTime GetDateTimeFrom1970Ticks(int seconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
        }
    }
}
