/*
 * Wraps one Qimen cloud request: it builds a client from the stored Url, AppKey and AppSecret,
 * executes the request, and writes one GYAPILog row through ECApiUtils.SaveLog. A response with
 * Code "1" is logged as success. Any other code is logged as failure with the response message,
 * and the response is still returned. An exception is logged with its message and then rethrown.
 */
using System;
using TorleRio.Service.Entity;
using ComradeSoft.SqlClient;
using ECApi.Base.Entity;
using ComradeSoft.Common;
using ECApi.Base;
using System.Web;

namespace ECApi.Base
{
    /// <summary>
    /// 奇门
    /// </summary>
    public class QimenUtility
    {

        /// <summary>
        /// 执行 使用Request 类型接口
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="request"></param>
        /// <param name="BranchId"></param>
        /// <param name="BillId"></param>
        /// <param name="taobaoInfo"></param>
        /// <returns></returns>
        public static T QmExecute<T>(QimenCloud.Api.IQimenCloudRequest<T> request, long BranchId, string BillId, QimenApiInfo taobaoInfo) where T : QimenCloud.Api.QimenCloudResponse
        {
            // Credentials come from the QimenApiInfo passed in, which is normally loaded by
            // ECApiUtils.GetTaobaoApiInfo.
            QimenCloud.Api.IQimenCloudClient client = new QimenCloud.Api.DefaultQimenCloudClient(taobaoInfo.Url, taobaoInfo.AppKey, taobaoInfo.AppSecret);


            var parms = request.GetParameters();
            string requestText = "";
            string responseText = "";

            try
            {

                // The request parameters are serialized before the call, so a failing call still
                // logs what was sent.
                requestText = JsonHelper.SerializeObject(parms);

                var response = client.Execute<T>(request);

                responseText = response.Body;
                // 后台有长度限制，所以这里不能超过映射字段长度
                if (responseText.Length > 30000)
                {
                    responseText = responseText.Substring(0, 30000); //执行截断前30000
                }

                try
                {
                    // The reading of the application path is wrapped, so a failure to read it
                    // never stops the log from being written.
                    responseText = responseText+",奇门,CurrPath:" + HttpRuntime.AppDomainAppPath;
                }
                catch (Exception) { }


                if (response.Code == "1")
                {
                    ECApiUtils.SaveLog(request.GetApiName(), BillId, requestText, responseText, true, "", BranchId);
                }
                else
                {
                    // On failure the log text is rebuilt from the full response body plus
                    // RequestUrl. This replaces the truncated text and the path suffix built
                    // above.
                    responseText = response.Body + ",RequestUrl:" + response.RequestUrl;
                    ECApiUtils.SaveLog(request.GetApiName(), BillId, requestText, responseText
                     , false, response.Message, BranchId);
                }
                return response;
            }
            catch (Exception ex)
            {
                try
                {
                    responseText = responseText + ",奇门,CurrPath:" + HttpRuntime.AppDomainAppPath;
                }
                catch (Exception) { }
                // If the exception happens before any response, responseText holds only the path
                // suffix or is empty.
                ECApiUtils.SaveLog(request.GetApiName(), BillId, requestText, responseText
                     , false, ex.Message, BranchId);
                throw ex;
            }
        }
    }
}
