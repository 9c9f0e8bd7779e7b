/*
 * Looks up one sale scene in ErpSaleScene to tell whether it is a paper-coupon scene and, if it
 * is, which warehouse code goes with it.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using System.Data;

namespace ECApi.CalneLia.Utilities
{
    /// <summary>
    /// Lookups on ERP data that the Guanyi uploads need.
    /// </summary>
    public class DataUtility
    {
        /// <summary>
        /// 是否纸质券销售场景；warehouseCode 为该场景的管易仓库编码（可为空）
        /// </summary>
        public static bool IsPaperCoupon(string saleSceneId, out string warehouseCode)
        {
            var pars = new SqlParameterList();
            pars.Add("SaleSceneId", saleSceneId);
            DataTable dt = new SQLHelper().ExecuteDataTable("SELECT IsPaperCoupon, gyWareCode FROM ErpSaleScene WHERE SaleSceneId = @SaleSceneId", pars);
            // This is set before any return so the out value is always assigned, and every false
            // result leaves it empty.
            warehouseCode = "";
            // A missing row, or an IsPaperCoupon other than 1 such as 0 or 2, gives false.
            if (dt == null || dt.Rows.Count == 0 || DataConverter.ToInt(dt.Rows[0]["IsPaperCoupon"]) != 1)
                return false;
            warehouseCode = DataConverter.ToString(dt.Rows[0]["gyWareCode"]);
            return true;
        }
    }
}
