/*
 * Writes one row to GYAPILog per WMS call, holding the request and response bodies, success flag,
 * message and branch; RequestUtility.PostGetJson calls it after every completed or failed post.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.DorteDex.Utilities
{
    /// <summary>
    /// 增加系统接口日志
    /// </summary>
    public class SynchUtility
    {
        public static void SaveLog(String ApiName, String BillId, String RequstBody, String ResponseBody, bool IsSuccee, String ExceptionMsg, long BranchId)
        {
            SQLHelper sqlHelper = new SQLHelper();
            // Both the request and response times are set by the database with GETDATE() at insert
            // time, not by the caller.
            String sql = "INSERT INTO dbo.GYAPILog(" +
                       "ApiName," +
                       "BillId ," +
                       "RequstBody," +
                       "RequstTime ," +
                       "ResponseBody ," +
                       "ResponseTime ," +
                       "IsSuccee ," +
                       "ExceptionMsg ," +
                       "BranchId" +
                   ") VALUES " +
                       "(" +
                       "@ApiName ," +
                       "@BillId ," +
                       "@RequstBody," +
                       "GETDATE() ," +
                       "@ResponseBody ," +
                       "GETDATE()  ," +
                       "@IsSuccee ," +
                       "@ExceptionMsg ," +
                       "@BranchId" +
                       ")";

            SqlParameterList slist = new SqlParameterList();
            slist.Add("ApiName", ApiName);
            // A null bill id or request body is stored as an empty string; the response and
            // message are passed as given.
            slist.Add("BillId", BillId == null ? "" : BillId);
            slist.Add("RequstBody", RequstBody == null ? "" : RequstBody);
            slist.Add("ResponseBody", ResponseBody);
            slist.Add("IsSuccee", IsSuccee);
            slist.Add("ExceptionMsg", ExceptionMsg);
            slist.Add("BranchId", BranchId);

            // An insert failure throws to the caller.
            sqlHelper.ExecuteNonQuery(sql, slist);
        }
    }
}
