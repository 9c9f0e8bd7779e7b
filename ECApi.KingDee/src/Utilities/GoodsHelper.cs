/*
 * Finds a goods record's other unit, which is kept in a numbered custom column whose number comes
 * from the branch's attribute settings.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using System.Text;

namespace ECApi.KingDee.Utilities
{
    public class GoodsHelper
    {
        /// <summary>
        /// 获取款式的其他单位
        /// </summary>
        /// <param name="goodsId"></param>
        /// <param name="branchId"></param>
        /// <param name="sqlHelper"></param>
        /// <returns></returns>
        public static string GetGoodsOtherUnit(long goodsId, long branchId, SQLHelper sqlHelper)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Clear();
            sbSql.AppendLine("SELECT TOP 1 ViewOrder");
            sbSql.AppendLine("FROM dbo.ErpBaseGoodsPublicAttribute WITH(NOLOCK)");
            sbSql.AppendLine("WHERE BranchId = '" + branchId + "' AND AttributeName = '其他单位'");
            // ViewOrder picks the column, so a ViewOrder of 3 reads CustomItem3. A value of 0 ends
            // the lookup with an empty string, which the upload code replaces with Pcs.
            int ViewOrder = ComradeSoft.Common.DataConverter.ToInt(sqlHelper.ExecuteScalar(sbSql.ToString()));
            if (ViewOrder == 0)
            {
                return string.Empty;
            }

            sbSql.Clear();
            sbSql.AppendLine("SELECT TOP 1 CustomItem" + ViewOrder);
            sbSql.AppendLine("FROM dbo.ErpGoods WITH(NOLOCK)");
            // The goods id is written into the SQL as a quoted literal, and the single value read
            // back is converted with DataConverter.ToString.
            sbSql.AppendLine("WHERE GoodsId = '" + goodsId + "'");
            return ComradeSoft.Common.DataConverter.ToString(sqlHelper.ExecuteScalar(sbSql.ToString()));
        }
    }
}
