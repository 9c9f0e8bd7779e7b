/*
 * Screens the first row of a bill's main table before it is sent to YonYou, returning a skip
 * reason or an empty string. Checks run in a fixed order: warehouse, then customer/store, then
 * source. The first check that fails decides the reason, and a check whose column is absent is
 * skipped. Callers treat any non-blank reason as "do not push".
 */
using ComradeSoft.Common;
using System;
using System.Linq;
using System.Data;

namespace ECApi.YonYou.Utilities
{
    /// <summary>
    /// 单据校验帮助类
    /// </summary>
    public class BillVerifyHelper
    {
        /// <summary>
        /// Only row 0 is examined. A blank or whitespace-only code fails its check; the source
        /// fails only on an exact match with "电商". Example: a row with a warehouse code but an
        /// empty customer code returns the store reason without looking at the source.
        /// </summary>
        public static string CheckMainInfo(DataTable dtMainData, string gyWareCodeColumnName = "gyWareCode", string gyCustCodeColumnName = "gyCustCode", string BillSourceColumnName = "BillSource")
        {
            if (dtMainData == null || dtMainData.Rows.Count == 0) throw new Exception("找不到单据信息");
            DataRow drMain = dtMainData.Rows[0];
            if (dtMainData.Columns.Contains(gyWareCodeColumnName))
            {
                string gyWareCode = DataConverter.ToString(drMain[gyWareCodeColumnName]);
                if (string.IsNullOrWhiteSpace(gyWareCode))
                {
                    return "404系统跳过:无对应仓库信息";
                }
            }

            if (dtMainData.Columns.Contains(gyCustCodeColumnName))
            {
                string gyCustCode = DataConverter.ToString(drMain[gyCustCodeColumnName]);
                if (string.IsNullOrWhiteSpace(gyCustCode))
                {
                    return "404系统跳过:无对应店铺信息";
                }
            }

            //根据来源判断是否要上传
            if (dtMainData.Columns.Contains(BillSourceColumnName))
            {
                string BillSource = DataConverter.ToString(drMain[BillSourceColumnName]);
                if (BillSource == "电商")
                {
                    return "404系统跳过:单据来源-电商-不推送";
                }
            }
            return "";
        }
    }
}
