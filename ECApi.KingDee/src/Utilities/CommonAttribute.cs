/*
 * Supplies fixed paging and timeout constants, plus the gateway connection settings with a token.
 * GetToken reuses the newest stored token from ErpApiToken while its expiry is still in the
 * future. Otherwise it requests a new token from the gateway and stores it. GetApiInfo calls
 * GetToken each time, so every request built from these settings reads the token table first.
 */
using ECApi.KingDee.Entities;
using System;
using System.Text;

namespace ECApi.KingDee.Utilities
{
    public class CommonAttribute
    {
        /// <summary>
        /// 超时毫秒
        /// </summary>
        public const int TIMEOUT = 60 * 1000;

        /// <summary>
        /// 页码
        /// </summary>
        public const int PAGENO = 1;

        /// <summary>
        /// 页大小
        /// </summary>
        public const int PAGESIZE = 100;

        /// <summary>
        /// 获得API参数设置
        /// </summary>
        /// <returns></returns>
        public static EntitiesApiInfo GetApiInfo()
        {
            var apiInfo = new EntitiesApiInfo();
            apiInfo.URL = "http://api.gateway.example/api/gateway/service";
            apiInfo.LicenseId = "YOUR_LICENSE_ID";
            apiInfo.AppKey = "YOUR_APP_KEY";
            apiInfo.SecretKey = "YOUR_SECRET_KEY";
            // The token is set last because GetToken needs LicenseId, AppKey, SecretKey and URL
            // already filled in.
            apiInfo.Token = CommonAttribute.GetToken(apiInfo);
            return apiInfo;
        }

        /// <summary>
        /// 获得Token
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetToken(EntitiesApiInfo item)
        {
            var sbSql = new StringBuilder();
            var sqlHelper = new ComradeSoft.SqlClient.SQLHelper();
            try
            {
                #region 查询库里是否有token

                DateTime tokenExpiry;
                // Only the row with the highest AutoId for this ApiType is consulted. Older rows
                // stay in the table and are never read.
                var dtResult = sqlHelper.ExecuteDataTable("SELECT * FROM ErpApiToken WHERE AutoId = (SELECT MAX(AutoId) FROM ErpApiToken WHERE ApiType = 'KingDeeApiCertificate')");
                if (dtResult != null && dtResult.Rows.Count > 0)
                {
                    // exp is stored as text and converted with Convert.ToInt32 before it becomes a
                    // DateTime. The stored token is taken only while that time is later than the
                    // local time; otherwise item.Token keeps whatever value it came in with.
                    tokenExpiry = Comradesoft.Cloud.API.Helper.APITime.GetDateTimeFrom1970Ticks(Convert.ToInt32(dtResult.Rows[0]["exp"]));
                    if (tokenExpiry > DateTime.Now)
                        item.Token = dtResult.Rows[0]["Token"].ToString();
                }

                // Any non-empty Token on item, whether passed in or just read from the table, is
                // returned without contacting the gateway.
                if (item.Token != null && item.Token != "")
                    return item.Token;
                #endregion

                var request = new Comradesoft.Cloud.API.Entity.APIRequest();
                request.LicenseId = item.LicenseId;
                request.AppKey = item.AppKey;
                request.Method = "security/token";
                // The token request is signed with SecretKey and carries an empty Token and
                // ReqBody.
                request.TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                request.Token = "";
                request.ReqBody = "";
                request.Sign = Comradesoft.Cloud.API.Helper.APISignature.SignToRequest(request, item.SecretKey);

                #region 请求服务端
                var strJson = Comradesoft.Cloud.API.Helper.APIClient.DoPost(Newtonsoft.Json.JsonConvert.SerializeObject(request), item.URL);
                var response = Newtonsoft.Json.JsonConvert.DeserializeObject<Comradesoft.Cloud.API.Entity.APIResponse>(strJson);
                // A successful reply is saved as a new row together with the credentials and
                // expiry, so later calls before that expiry find it. item.Token is not set here;
                // the token is only returned. A gateway error becomes an exception carrying
                // ErrMsg, and nothing is stored.
                if (!response.IsError)
                {
                    var resultToken = Newtonsoft.Json.JsonConvert.DeserializeObject<APIToken>(response.RspBody);
                    sbSql.Length = 0;
                    sbSql.AppendLine("INSERT INTO ErpApiToken(LicenseId,AppKey,SecretKey,[exp],Token,ApiType)");
                    sbSql.AppendLine("VALUES");
                    sbSql.AppendLine("(@LicenseId,@AppKey,@SecretKey,@exp,@Token,'KingDeeApiCertificate')");
                    var sqlParamList = new ComradeSoft.SqlClient.SqlParameterList();
                    sqlParamList.Add("LicenseId", item.LicenseId == null ? "" : item.LicenseId);
                    sqlParamList.Add("AppKey", item.AppKey == null ? "" : item.AppKey);
                    sqlParamList.Add("SecretKey", item.SecretKey == null ? "" : item.SecretKey);
                    sqlParamList.Add("exp", resultToken.exp.ToString());
                    sqlParamList.Add("Token", resultToken.Token == null ? "" : resultToken.Token);
                    sqlHelper.ExecuteNonQuery(sbSql.ToString(), sqlParamList);
                    return resultToken.Token;
                }
                else
                    throw new Exception(response.ErrMsg);
                #endregion
            }
            catch (Exception err)
            {
                throw err;
            }
        }
    }
}
