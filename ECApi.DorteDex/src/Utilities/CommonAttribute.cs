/*
 * Sends requests to the WMS. GetApiInfo returns the stored credential row, refreshing its token
 * through the security/token method once the saved expiry has passed. PostGetJson uses that row to
 * sign and post any ApiRequest, turns the response into a SynchResult and writes a GYAPILog entry.
 * Every PostGetJson call goes through GetApiInfo first, so an expired token is renewed before the
 * business request is signed.
 */
using ComradeSoft.SqlClient;
using Comradesoft.Cloud.API.Entity;
using Comradesoft.Cloud.API.Helper;
using ECApi.Base;
using ECApi.DorteDex.Entities;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Text;

namespace ECApi.DorteDex.Utilities
{
    public class CommonAttribute
    {
        public const int TIMEOUT = 60000;
        public const int PAGENO = 1;
        public const int PAGESIZE = 100;

        /// <summary>
        /// 获取WMS名+lincenseId
        /// </summary>
        /// <returns></returns>
        public static ErpApiToken GetApiInfo()
        {
            try
            {
                ErpApiToken entity = EntityHelper.GetEntityByWhere_NoLock<ErpApiToken>("WHERE ApiType = 'MelleFenWmsApiCertificate'");
                // A missing row or a null ApiType returns null without any refresh.
                if (entity != null && entity.ApiType != null)
                {
                    DateTime time = APITime.GetDateTimeFrom1970Ticks(entity.exp);
                    // A token whose expiry is still in the future is reused with no network call.
                    if (time > DateTime.Now)
                        return entity;
                }
                else
                {
                    return null;
                }

                // The refresh request is signed with the secret key but carries an empty token and
                // body; its timestamp includes seconds, unlike the one in PostGetJson.
                APIRequest request = new APIRequest();
                request.LicenseId = entity.LicenseId;
                request.AppKey = entity.AppKey;
                request.Method = "security/token";
                request.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                request.Token = "";
                request.ReqBody = "";
                request.Sign = APISignature.SignToRequest(request, entity.SecretKey);

                string rspMsg = APIClient.DoPost(JsonConvert.SerializeObject(request), entity.Url);

                APIResponse response = JsonConvert.DeserializeObject<APIResponse>(rspMsg);

                if (!response.IsError)
                {
                    // Only exp and Token are taken from the response body; the row is saved so
                    // later calls reuse the new token.
                    ErpApiToken token = JsonConvert.DeserializeObject<ErpApiToken>(response.RspBody);
                    entity.exp = token.exp;
                    entity.Token = token.Token;
                    //更新到数据库
                    EntityHelper.UpdateByEntity(entity);
                }
                else
                {
                    // A refresh error surfaces as an exception carrying the WMS message, and
                    // nothing is saved.
                    throw new Exception(response.ErrMsg);
                }
                return entity;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
    /// <summary>
    /// Posts one business request and reports its outcome; the caller's ApiRequest supplies the
    /// method and body.
    /// </summary>
    public class RequestUtility
    {
        /// <summary>
        /// 发送请求
        /// </summary>
        /// <returns></returns>
        public static ECApi.Base.SynchResult PostGetJson(ApiRequest apiRequest)
        {
            ECApi.Base.SynchResult result = new ECApi.Base.SynchResult();
            APIRequest request = new APIRequest();
            APIResponse response = null;
            try
            {
                ErpApiToken token = CommonAttribute.GetApiInfo();
                request.LicenseId = token.LicenseId;
                request.AppKey = token.AppKey;
                request.Method = apiRequest.serviceType;
                // The body is whatever ApiData returns: the request's JSON by default, or a single
                // string for the push types that override it.
                request.ReqBody = apiRequest.ApiData;
                request.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                request.Token = token.Token;
                request.Sign = APISignature.SignToRequest(request, token.SecretKey);

                string rspMsg = APIClient.DoPost(JsonConvert.SerializeObject(request), token.Url);

                response = JsonConvert.DeserializeObject<APIResponse>(rspMsg);
                if (!response.IsError)
                    result.IsSuccess = true;
                else
                {
                    // These two WMS messages (bill not found, already closed) count as success, so
                    // the caller treats such a push or cancel as done.
                    if (response.ErrMsg.Contains("未找到单据") || response.ErrMsg.Contains("已关闭状态"))
                        result.IsSuccess = true;
                    else
                        result.IsSuccess = false;
                }
                result.errorCode = response.ErrCode;
                result.errorDesc = response.ErrMsg;
                result.requestMethod = apiRequest.serviceType;
                result.Datas = response.RspBody;
                // Each completed call is logged once, with the serialized response and the final
                // success flag.
                SynchUtility.SaveLog(apiRequest.serviceType, apiRequest.billId, request.ReqBody, JsonConvert.SerializeObject(response), result.IsSuccess, result.errorDesc, apiRequest.BranchId);
                return result;
            }
            catch (Exception ex)
            {
                // On an exception, the log stores the message as the response when no reply was
                // parsed, or as the error text otherwise; the exception is then rethrown.
                if (response == null)
                    SynchUtility.SaveLog(apiRequest.serviceType, apiRequest.billId, request.ReqBody, ex.Message, false, "请求WMS接口异常", apiRequest.BranchId);
                else
                    SynchUtility.SaveLog(apiRequest.serviceType, apiRequest.billId, request.ReqBody, JsonConvert.SerializeObject(response), false, ex.Message, apiRequest.BranchId);
                throw ex;
            }
        }
    }
}
