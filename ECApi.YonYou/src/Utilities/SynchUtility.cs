/*
 * Database helpers for the YonYou sync. SaveLog records each API call in GYAPILog, and GetGoodsSku
 * finds a goods row together with its default color, size and spec ids.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using System.Data;
using System.Text;

namespace ECApi.YonYou.Utilities
{
    public class SynchUtility
    {
        /// <summary>
        /// 创建日志记录
        /// </summary>
        /// <param name="ApiName"></param>
        /// <param name="BillId"></param>
        /// <param name="RequstBody"></param>
        /// <param name="ResponseBody"></param>
        /// <param name="IsSuccee"></param>
        /// <param name="ExceptionMsg"></param>
        /// <param name="BranchId"></param>
        public static void SaveLog(string ApiName, string BillId, string RequstBody, string ResponseBody, bool IsSuccee, string ExceptionMsg, long BranchId)
        {
            // Request and response times both take the server's GETDATE() at insert time. They are
            // therefore equal and show when logging ran, after the call finished.
            string strSql = @"INSERT INTO dbo.GYAPILog(ApiName,BillId ,RequstBody,RequstTime ,ResponseBody ,ResponseTime ,IsSuccee ,ExceptionMsg ,BranchId) 
                                      VALUES (@ApiName ,@BillId ,@RequstBody,GETDATE() ,@ResponseBody ,GETDATE()  ,@IsSuccee ,@ExceptionMsg ,@BranchId)";
            SqlParameterList sqlParaList = new SqlParameterList();
            sqlParaList.Add("ApiName", ApiName);
            // A null bill id or request body is stored as an empty string; the other values are
            // passed as given.
            sqlParaList.Add("BillId", BillId == null ? "" : BillId);
            sqlParaList.Add("RequstBody", RequstBody == null ? "" : RequstBody);
            sqlParaList.Add("ResponseBody", ResponseBody);
            sqlParaList.Add("IsSuccee", IsSuccee);
            sqlParaList.Add("ExceptionMsg", ExceptionMsg);
            sqlParaList.Add("BranchId", BranchId);

            // Each log entry uses its own SQLHelper, independent of any connection the caller
            // holds open.
            new SQLHelper().ExecuteNonQuery(strSql, sqlParaList);

        }

        public static DataTable GetGoodsSku(string GoodsNo)
        {
            DataTable dtResult = new DataTable();

            StringBuilder sbSql = new StringBuilder();
            SqlParameterList sqlParaList = new SqlParameterList();
            sqlParaList.Add("GoodsNo", GoodsNo == null ? "" : GoodsNo);
            // dtResult starts as an empty table and is replaced only inside the callback that
            // TryOpenUnCommitted receives. The lambda captures sbSql, sqlParaList and dtResult.
            SQLHelper.TryOpenUnCommitted(sqlHelper =>
            {
                sbSql.Length = 0;
                // The joins keep only the default color (group 默认, code 0), the default size and
                // spec name 0, so goods missing any of these return no row. TOP 1 has no ORDER BY,
                // so when several combinations match, which one comes back is not fixed.
                sbSql.AppendLine("SELECT TOP 1 G.*,C.ColorId,S.SizeId,GS.SpecId");
                sbSql.AppendLine("FROM ErpGoods G");
                sbSql.AppendLine("INNER JOIN ErpGoodsColor C ON G.GoodsId = C.GoodsId AND C.ColorGroup = '默认' AND C.ColorCode = 0");
                sbSql.AppendLine("INNER JOIN ErpGoodsSize S ON G.GoodsId = S.GoodsId AND SizeClass = '默认' AND Size = 0 ");
                sbSql.AppendLine("INNER JOIN ErpGoodsSpec GS ON G.GoodsId = GS.GoodsId AND GS.SpecName = 0");
                sbSql.AppendLine("WHERE G.GoodsNo = @GoodsNo");

                dtResult = sqlHelper.ExecuteDataTable(sbSql.ToString(), sqlParaList);
            });

            return dtResult;
        }
    }
}
