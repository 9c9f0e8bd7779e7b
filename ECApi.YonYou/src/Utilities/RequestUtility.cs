/*
 * Sends requests to the YonYou middle layer using the base URL from the branch's API setting. GET
 * appends the parameter string to the URL, while POST sends it as a JSON body. Every completed
 * call is written to GYAPILog through SynchUtility.SaveLog before the text is deserialized with
 * Json.NET. HTTP errors and timeouts throw from GetResponse before any log is written.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using ECApi.YonYou.Entities;

namespace ECApi.YonYou.Utilities
{
    /// <summary>
    /// 中间层 请求类
    /// </summary>
    public class RequestUtility
    {
        /// <summary>
        /// 获取Json解析后的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static List<T> JsonGetData<T>(Object obj)
        {
            // The argument must be an ApiRequest or the cast throws. The URL is the base URL
            // followed directly by method and getParameter(), so the parameter string must carry
            // its own separators. The log marks a call as successful whenever any response text
            // came back.
            string responseData = "";
            ApiRequest request = (ApiRequest)obj;
            EntitiesApiInfo apiInfo = CommonAttribute.GetApiInfo(request.BranchId);
            string url = apiInfo.JstURL + request.method + request.getParameter();
            responseData = HttpGet(url);

            //记录请求日志
            YonYou.Utilities.SynchUtility.SaveLog(request.method, request.BillId, request.getParameter(), responseData, (responseData == "" ? false : true), "", request.BranchId);
            return JsonConvert.DeserializeObject<List<T>>(responseData);
        }

        /// <summary>
        /// Get方式
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string HttpGet(string url)
        {
            // Asks for JSON over a keep-alive connection and reads the whole body as UTF-8.
            // GetResponse throws WebException on error status codes or after the 60-second
            // timeout.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";
            req.Timeout = CommonAttribute.TIMEOUT;
            req.Accept = "application/json";
            req.KeepAlive = true;
            HttpWebResponse result = (HttpWebResponse)req.GetResponse();
            using (Stream stream = result.GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding("utf-8")))
                {
                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// 获取Json解析后的数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="apiRequest"></param>
        /// <returns></returns>
        public static T PostGetJson<T>(ApiRequest apiRequest)
        {
            // Same flow as JsonGetData, except that the parameters become the POST body and the
            // response is deserialized to a single T rather than a list.
            string responseData = "", Request = "";

            EntitiesApiInfo apiInfo = CommonAttribute.GetApiInfo(apiRequest.BranchId);
            Request = apiRequest.getParameter();
            string url = apiInfo.JstURL + apiRequest.method;
            responseData = HttpPost(Request, url);

            //记录请求日志
            YonYou.Utilities.SynchUtility.SaveLog(apiRequest.method, apiRequest.BillId, apiRequest.getParameter(), responseData, (responseData == "" ? false : true), "", apiRequest.BranchId);
            return JsonConvert.DeserializeObject<T>(responseData);
        }

        /// <summary>
        /// POST方式
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string HttpPost(string Postdata, string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.Timeout = CommonAttribute.TIMEOUT;
            request.ContentType = "application/json";

            // ContentLength must be the byte count, not the character count. In UTF-8 each Chinese
            // character takes 3 bytes, so "客户" is 6 bytes.
            byte[] buf = System.Text.Encoding.UTF8.GetBytes(Postdata);
            request.ContentLength = buf.Length;
            using (var reqstream = request.GetRequestStream())
            {
                reqstream.Write(buf, 0, buf.Length);
                reqstream.Close();
            }
            // Error statuses throw here, as in HttpGet; otherwise the whole body is returned as
            // UTF-8 text.
            HttpWebResponse result = (HttpWebResponse)request.GetResponse();
            using (Stream stream = result.GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(stream, Encoding.GetEncoding("utf-8")))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
