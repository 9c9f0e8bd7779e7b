using System;
using System.Collections.Generic;
using System.Data;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;

namespace ECApi.Pritalia.Utilities
{
    /// <summary>
    /// Conversions and lookups for the E3 downloads.
    /// </summary>
    public static class DataUtility
    {
        /// <summary>
        /// E3 timestamp (seconds since 1970, UTC) as local time.
        /// </summary>
        public static DateTime ToDateTime(long timeStamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds(timeStamp).LocalDateTime;
        }

        /// <summary>
        /// The branch's customer codes on the platform (GYAPICustomer.GYCode).
        /// </summary>
        public static List<string> GetGyCustomer(long BranchId)
        {
            List<string> list = new List<string>();
            DataTable dt = new SQLHelper().ExecuteDataTable("SELECT GYCode FROM GYAPICustomer WHERE BranchId = @BranchId", new { BranchId = BranchId });
            if (dt != null)
                foreach (DataRow dr in dt.Rows)
                    list.Add(DataConverter.ToString(dr["GYCode"]));
            return list;
        }
    }
}
