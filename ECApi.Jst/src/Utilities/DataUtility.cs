/*
 * Lists a branch's platform codes, one table per lookup, and both lookups go through one shared
 * query method.
 */
using ComradeSoft.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ECApi.Jst.Utilities
{
    public class DataUtility
    {
        /// <summary>
        /// 分公司对应的电商店铺编号 (GYAPICustomer.GYCode)
        /// </summary>
        public static List<string> GetGyCustomer(long BranchId)
        {
            return GetCodes("SELECT GYCode FROM GYAPICustomer WHERE BranchId = @BranchId", BranchId);
        }

        /// <summary>
        /// 分公司对应的电商仓库编号 (GYAPIWarehouse.GYCode, wms_co_id_wh_id)
        /// </summary>
        public static List<string> GetGYWarehouse(long BranchId)
        {
            return GetCodes("SELECT GYCode FROM GYAPIWarehouse WHERE BranchId = @BranchId", BranchId);
        }

        /// <summary>
        /// Returns the first column of each row as a string, keeping duplicates and row order; a
        /// query with no rows gives an empty list.
        /// </summary>
        static List<string> GetCodes(string sql, long BranchId)
        {
            DataTable dt = new SQLHelper().ExecuteDataTable(sql, new { BranchId = BranchId });
            return dt.Rows.Cast<DataRow>().Select(r => ComradeSoft.Common.DataConverter.ToString(r[0])).ToList();
        }
    }
}
