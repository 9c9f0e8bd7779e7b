/*
 * Checks the first row of a bill header table to decide whether the bill is pushed. It throws when
 * there are no rows, returns a message starting with "404" when the bill is skipped, and returns
 * an empty string when it passes. A check runs only if its column exists. The checks run in order:
 * warehouse, then shop, then bill source.
 */
using ComradeSoft.Common;
using System;
using System.Data;
using System.Linq;

namespace ECApi.Base
{
    public class BillVerifyHelper
    {
        public static string CheckMainInfo(DataTable dtMainData,string gyWareCodeColumnName="gyWareCode",string gyCustCodeColumnName = "gyCustCode",string BillSourceColumnName="BillSource")
        {
            // Only the first row is examined. Any later rows in the table are ignored.
            if (dtMainData == null || dtMainData.Rows.Count == 0)
            {
                throw new Exception("找不到单据信息");
            }

            DataRow drMainData = dtMainData.Rows[0];

            // Column names are parameters, so callers whose tables use other column names can pass
            // them in. If a column is missing, its check is skipped rather than failing.
            if(dtMainData.Columns.Contains(gyWareCodeColumnName))
            {
                string gyWareCode = DataConverter.ToString(drMainData[gyWareCodeColumnName]);
                if(string.IsNullOrWhiteSpace(gyWareCode))
                {
                    return "404系统跳过:无对应仓库信息";
                }
            }

            if (dtMainData.Columns.Contains(gyCustCodeColumnName))
            {
                string gyCustCode = DataConverter.ToString(drMainData[gyCustCodeColumnName]);
                if (string.IsNullOrWhiteSpace(gyCustCode))
                {
                    return "404系统跳过:无对应店铺信息";
                }
            }

            if (dtMainData.Columns.Contains(BillSourceColumnName))
            {
                string strBillSource = DataConverter.ToString(drMainData[BillSourceColumnName]);
                // This is an exact string comparison. A source value with extra spaces or any
                // other text is not skipped.
                if (strBillSource == "电商")
                {
                    return "404系统跳过:单据来源-电商-不推送";
                }
            }

            return "";
        }


    }
}
