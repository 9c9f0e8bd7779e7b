using ComradeSoft.Common;
using System;
using System.Data;
using System.Linq;

namespace ECApi.DorteDex.Utilities
{
    /// <summary>
    /// Decides from the first row of a bill's main table whether the bill should be skipped for the
    /// warehouse management service, using per-branch options.
    /// </summary>
    public class BillVerifyHelper
    {
        /// <summary>
        /// 传入单据主表DataTable检查仓库、店铺限定
        /// </summary>
        /// <param name="dtMainData"></param>
        public static string CheckMainInfo(DataTable dtMainData, long BranchId, string gyWareCodeColumnName = "WarehouseId", string gyCustCodeColumnName = "CustomerId")
        {
            // A missing or empty table is an error, not a skip, so callers never reach Rows[0] on
            // empty data.
            if (dtMainData == null || dtMainData.Rows.Count == 0)
                throw new Exception("找不到单据信息");
            DataRow drMainData = dtMainData.Rows[0];

            // The check runs only when the column exists. Callers can therefore pass tables
            // without a warehouse or customer column.
            if (dtMainData.Columns.Contains(gyWareCodeColumnName))
            {
                //判断仓库限定
                string gyOption = ECApi.Base.ECApiUtils.GetGyOptionByBranchId("WMS仓库限定", BranchId);
                // A trailing comma is appended so the match below is made against "code," entries.
                // For example, the option "A1,B2" becomes "A1,B2,", and "B2," matches.
                gyOption += ",";
                string wareCode = DataConverter.ToString(drMainData[gyWareCodeColumnName]);
                // A warehouse code missing from a non-empty option list returns a skip message
                // instead of throwing.
                if (!string.IsNullOrWhiteSpace(gyOption.Trim(',')) && !gyOption.Contains(wareCode + ","))
                {
                    return "404系统跳过:不在限定仓库范围";
                }
            }

            if (dtMainData.Columns.Contains(gyCustCodeColumnName))
            {
                //判断店铺限定
                string gyOption = ECApi.Base.ECApiUtils.GetGyOptionByBranchId("WMS店铺限定", BranchId);
                // A trailing comma is added for the match, so the last entry in this option
                // matches whether or not the stored option already ends with a comma. A shop
                // missing from a non-empty option list returns a skip message.
                string custCode = DataConverter.ToString(drMainData[gyCustCodeColumnName]);
                if (!string.IsNullOrWhiteSpace(gyOption) && !(gyOption + ",").Contains(custCode + ","))
                {
                    return "404系统跳过:不在限定店铺范围";
                }
            }
            // An empty string means no restriction applied and the bill may be pushed.
            return "";
        }
    }
}
