/*
 * Calls two remote APIs for a branch and logs every call to GYAPILog with its request and reply
 * text. PostGetJson reads the branch's settings through GetApiInfo, signs ApiData and posts it as
 * a form, then turns the reply into a SynchResult. QmExecuteSessionKey runs a typed request
 * through the cloud client with a session key. Each method logs before it returns, and an
 * exception is logged and then rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.Entity;
using ECApi.Pritalia.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ECApi.Pritalia.Utilities
{
    /// <summary>
    /// Sends requests to the E3 API (and Qimen with the session key); every call is logged in GYAPILog.
    /// </summary>
    public static class RequestUtility
    {
        /// <summary>
        /// Request timeout in milliseconds: one minute per call.
        /// </summary>
        public const int TIMEOUT = 60000;

        /// <summary>
        /// 获得API参数: the branch's E3 row in GYAPISetting
        /// </summary>
        public static EntitiesApiInfo GetApiInfo(long BranchId)
        {
            // Takes the first row found for the platform fixed in the query; a branch with no row
            // throws.
            DataTable dtApi = new SQLHelper().ExecuteDataTable("SELECT * FROM GYAPISetting WHERE BranchId = @BranchId AND PlatformType = '百胜E3'", new { BranchId = BranchId });
            if (dtApi == null || dtApi.Rows.Count == 0)
                throw new Exception("找不到API参数信息！！！");
            DataRow dr = dtApi.Rows[0];
            return new EntitiesApiInfo { URL = DataConverter.ToString(dr["ApiUrl"]), key = DataConverter.ToString(dr["Appkey"]), secret = DataConverter.ToString(dr["Secret"]) };
        }

        /// <summary>
        /// Posts serviceType and ApiData to E3, signed as md5 of key, requestTime, secret, version,
        /// serviceType and data; Datas holds the reply's data part.
        /// </summary>
        public static SynchResult PostGetJson<T>(this T request) where T : ApiRequest
        {
            SynchResult result = new SynchResult();
            string data = request.ApiData;
            string responseText = "";
            try
            {
                EntitiesApiInfo apiInfo = GetApiInfo(request.BranchId);
                // Local time in yyyyMMddHHmmss form; the same string goes into the sign and into
                // the form, so the two agree.
                string requestTime = DateTime.Now.ToString("yyyyMMddHHmmss");
                // The fields are joined as name=value pairs with '&' in this fixed order, and the
                // secret is part of the signed text. The secret is then left out of the posted
                // form.
                string signText = "key=" + apiInfo.key + "&requestTime=" + requestTime + "&secret=" + apiInfo.secret + "&version=" + apiInfo.version + "&serviceType=" + request.serviceType + "&data=" + data;
                string sign = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(signText))).ToLower();
                var form = new Dictionary<string, string>
                {
                    { "key", apiInfo.key }, { "requestTime", requestTime }, { "sign", sign }, { "version", apiInfo.version },
                    { "serviceType", request.serviceType }, { "format", "json" }, { "data", data }
                };
                using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(TIMEOUT) })
                    responseText = client.PostAsync(apiInfo.URL, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;

                ApiResult reply = JsonConvert.DeserializeObject<ApiResult>(responseText);
                // Only the status text api-success counts as success; the message is kept either
                // way.
                result.IsSuccess = reply.status == "api-success";
                result.errorDesc = reply.message;
                result.requestMethod = request.serviceType;
                // A string data part is stored as its raw text, and an object or array is stored
                // as compact JSON. Absent or null data leaves Datas unset.
                JToken replyData = reply.data as JToken;
                if (replyData != null && replyData.Type != JTokenType.Null)
                    result.Datas = replyData.Type == JTokenType.String ? (string)replyData : replyData.ToString(Formatting.None);
                ECApiUtils.SaveLog(request.serviceType, request.billId, data, responseText, result.IsSuccess, result.IsSuccess ? "" : result.errorDesc, request.BranchId);
                return result;
            }
            catch (Exception ex)
            {
                // The log gets whatever reply text arrived before the failure, or an empty string
                // if none did, and then the exception is rethrown.
                ECApiUtils.SaveLog(request.serviceType, request.billId, data, responseText, false, ex.Message, request.BranchId);
                throw;
            }
        }

        /// <summary>
        /// As QimenUtility.QmExecute, with the session key handed to the client.
        /// </summary>
        public static T QmExecuteSessionKey<T>(QimenCloud.Api.IQimenCloudRequest<T> request, long BranchId, string BillId, QimenApiInfo info) where T : QimenCloud.Api.QimenCloudResponse
        {
            QimenCloud.Api.IQimenCloudClient client = new QimenCloud.Api.DefaultQimenCloudClient(info.Url, info.AppKey, info.AppSecret);
            string requestText = "";
            string responseText = "";
            try
            {
                // The request is serialized before the call, so the log keeps the request text
                // even when Execute throws.
                requestText = JsonHelper.SerializeObject(request.GetParameters());
                T response = client.Execute<T>(request, info.SessionKey);
                responseText = response.Body;
                // Code "1" counts as success. A failure log adds the request URL to the reply text
                // and uses the reply's message as its error.
                if (response.Code == "1")
                    ECApiUtils.SaveLog(request.GetApiName(), BillId, requestText, responseText, true, "", BranchId);
                else
                    ECApiUtils.SaveLog(request.GetApiName(), BillId, requestText, responseText + ",RequestUrl:" + response.RequestUrl, false, response.Message, BranchId);
                return response;
            }
            catch (Exception ex)
            {
                ECApiUtils.SaveLog(request.GetApiName(), BillId, requestText, responseText, false, ex.Message, BranchId);
                throw;
            }
        }
    }
}
