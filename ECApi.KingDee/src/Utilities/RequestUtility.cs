/*
 * Sends one request through the gateway and reads the business reply that comes back. PostGetJson
 * fetches the settings and token, signs and posts the request, writes a log row, and returns the
 * reply body in Datas. A gateway-level error is logged and thrown instead. IsFailed then reads
 * that body for a save, submit or audit outcome and copies any refusal into the caller's
 * SynchResult.
 */
using ECApi.Base;
using ECApi.KingDee.Entities;
using Kingdee.BOS.WebApi.DataEntities;
using Newtonsoft.Json;
using System;
using System.Text;

namespace ECApi.KingDee.Utilities
{
    /// <summary>
    /// 请求工具类
    /// </summary>
    public class RequestUtility
    {
        public static SynchResult PostGetJson(ApiRequest apiRequest)
        {
            var result = new SynchResult();
            Comradesoft.Cloud.API.Entity.APIRequest request = new Comradesoft.Cloud.API.Entity.APIRequest();
            Comradesoft.Cloud.API.Entity.APIResponse response = null;
            try
            {
                #region 封装网关请求参数
                // Settings and token are fetched on every call, so every post goes through the
                // token-table check in GetToken.
                var apiInfo = CommonAttribute.GetApiInfo();
                request.LicenseId = apiInfo.LicenseId;
                request.AppKey = apiInfo.AppKey;
                request.Method = apiRequest.serviceType;
                request.ReqBody = apiRequest.ApiData;
                // This timestamp is precise to the minute, while the token request uses seconds.
                request.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                request.Token = apiInfo.Token;
                request.Sign = Comradesoft.Cloud.API.Helper.APISignature.SignToRequest(request, apiInfo.SecretKey);

                #endregion
                #region 请求服务端
                var strJson = Comradesoft.Cloud.API.Helper.APIClient.DoPost(Newtonsoft.Json.JsonConvert.SerializeObject(request), apiInfo.URL);
                response = Newtonsoft.Json.JsonConvert.DeserializeObject<Comradesoft.Cloud.API.Entity.APIResponse>(strJson);
                if (!response.IsError)
                    result.IsSuccess = true;
                else
                {
                    throw new Exception(response.ErrMsg);
                }

                // This line is reached only when IsError is false, so the log row written next
                // always records success. errorCode and errorDesc are still copied from the reply.
                result.errorCode = response.ErrCode;
                result.errorDesc = response.ErrMsg;
                result.requestMethod = apiRequest.serviceType;
                result.Datas = response.RspBody;
                SynchUtility.SaveLog(apiRequest.serviceType, apiRequest.billId, request.ReqBody, Newtonsoft.Json.JsonConvert.SerializeObject(response), result.IsSuccess, result.errorDesc, apiRequest.BranchId);
                return result;
                #endregion
            }
            catch (Exception err)
            {
                // What gets logged depends on how far the call got. If no reply was parsed, the
                // exception message goes into the response column with a fixed error text.
                // Otherwise the serialized reply is logged with the message as the error. In both
                // cases the exception is thrown on.
                if(response==null)
                SynchUtility.SaveLog(apiRequest.serviceType, apiRequest.billId, request.ReqBody, err.Message, false, "请求KingDee接口异常", apiRequest.BranchId);
                else
                    SynchUtility.SaveLog(apiRequest.serviceType, apiRequest.billId, request.ReqBody, Newtonsoft.Json.JsonConvert.SerializeObject(response), false, err.Message, apiRequest.BranchId);
                throw err;
            }
        }

        /// <summary>
        /// Reads a submit or audit reply. A business failure sets IsSuccess false with the
        /// reply's error messages, one per line, and returns true.
        /// </summary>
        public static bool IsFailed(string datas, SynchResult synchResult)
        {
            var result = JsonConvert.DeserializeObject<SaveResult>(datas);
            // On success this returns false and leaves synchResult untouched, so the saved number
            // and any earlier values are kept.
            if (result.Result.ResponseStatus.IsSuccess)
            {
                return false;
            }
            synchResult.IsSuccess = false;
            StringBuilder sbErrorMsg = new StringBuilder();
            foreach (RepoError err in result.Result.ResponseStatus.Errors)
            {
                sbErrorMsg.AppendLine(err.Message);
            }
            synchResult.errorDesc = sbErrorMsg.ToString();
            return true;
        }

    }
}
