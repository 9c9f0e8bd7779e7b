/*
 * Writes one GYAPILog row per gateway exchange and looks up a goods record's default SKU by its
 * number. RequestUtility calls SaveLog after every post, whether it succeeds or fails.
 */
using ComradeSoft.SqlClient;
using System;
using System.Data;
using System.Text;

namespace ECApi.KingDee.Utilities
{
    public class SynchUtility
    {
        /// <summary>
        /// 保存接口日志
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
            // Both times come from GETDATE within one statement, so they are equal. They mark when
            // the row was written, after the reply arrived, not when the request left.
            var strSql = @"INSERT INTO dbo.GYAPILog(ApiName,BillId ,RequstBody,RequstTime ,ResponseBody ,ResponseTime ,IsSuccee ,ExceptionMsg ,BranchId) 
                                    VALUES (@ApiName ,@BillId ,@RequstBody,GETDATE() ,@ResponseBody ,GETDATE()  ,@IsSuccee ,@ExceptionMsg ,@BranchId)";
            var sqlParamList = new SqlParameterList();
            sqlParamList.Add("ApiName", ApiName);
            // BillId and RequstBody turn null into an empty string, and the other values are
            // passed as given.
            sqlParamList.Add("BillId", BillId == null ? "" : BillId);
            sqlParamList.Add("RequstBody", RequstBody == null ? "" : RequstBody);
            sqlParamList.Add("ResponseBody", ResponseBody);
            sqlParamList.Add("IsSuccee", IsSuccee);
            sqlParamList.Add("ExceptionMsg", ExceptionMsg);
            sqlParamList.Add("BranchId", BranchId);
            var sqlHelper = new SQLHelper();
            sqlHelper.ExecuteNonQuery(strSql, sqlParamList);
        }

        /// <summary>
        /// 获得款式Sku
        /// </summary>
        /// <param name="GoodsNo"></param>
        public static DataTable GetGoodsSku(string GoodsNo)
        {
            DataTable dtResult = new DataTable();
            var sbSql = new StringBuilder();

            // The empty table created above is what gets returned unless the callback assigns the
            // query result to it.
            SQLHelper.TryOpenUnCommitted(sqlHelper =>
            {
                sbSql.Length = 0;
                // Matches the goods by GoodsNo, joined to its colour, size and spec rows marked as
                // default with code 0. TOP 1 keeps at most one row, and no match gives an empty
                // table. Single quotes in GoodsNo are doubled before it is embedded.
                sbSql.AppendLine("SELECT TOP 1 G.*,C.ColorId,S.SizeId,GS.SpecId");
                sbSql.AppendLine("FROM ErpGoods G");
                sbSql.AppendLine("INNER JOIN ErpGoodsColor C ON G.GoodsId = C.GoodsId AND C.ColorGroup = '默认' AND C.ColorCode = 0");
                sbSql.AppendLine("INNER JOIN ErpGoodsSize S ON G.GoodsId = S.GoodsId AND SizeClass = '默认' AND Size = 0 ");
                sbSql.AppendLine("INNER JOIN ErpGoodsSpec GS ON G.GoodsId = GS.GoodsId AND GS.SpecName = 0");
                sbSql.AppendLine("WHERE G.GoodsNo ='" + (GoodsNo ?? "").Replace("'", "''") + "'");
                dtResult = sqlHelper.ExecuteDataTable(sbSql.ToString());
            });

            return dtResult;
        }

    }
}
