/*
 * Reads a branch's API settings from GYAPISetting for the platform passed as a query parameter and
 * copies the first matching row onto EntitiesApiInfo. A branch without such a row gets an
 * exception.
 */
using ECApi.Jst.Entities;
using System;
using System.Data;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;

namespace ECApi.Jst.Utilities
{
    public class CommonAttribute
    {
        /// <summary>
        /// Request timeout in milliseconds, one minute; RequestUtility's shared client reads it
        /// once, when that client is built.
        /// </summary>
        public const int TIMEOUT = 60000;

        /// <summary>
        /// 获得API参数: the branch's GYAPISetting row of platform 聚水潭
        /// (ApiUrl, Appkey = partnerid, Secret = patrnerkey, Sessionkey = token)
        /// </summary>
        /// <param name="BranchId">分支机构Id</param>
        public static EntitiesApiInfo GetApiInfo(long BranchId)
        {
            string sqlStr = "SELECT * FROM GYAPISetting WHERE BranchId = @BranchId AND PlatformType = @PlatformType";
            DataTable dtApi = new SQLHelper().ExecuteDataTable(sqlStr, new { BranchId = BranchId, PlatformType = "聚水潭" });
            if (dtApi == null || dtApi.Rows.Count == 0)
            {
                throw new Exception("找不到API参数信息！！！");
            }

            // The query has no ORDER BY, so when there are several matching rows the first one
            // returned wins.
            DataRow dr = dtApi.Rows[0];
            EntitiesApiInfo ApiInfo = new EntitiesApiInfo();
            ApiInfo.BranchId = BranchId;
            ApiInfo.JstURL = DataConverter.ToString(dr["ApiUrl"]);
            ApiInfo.partnerid = DataConverter.ToString(dr["Appkey"]);
            ApiInfo.patrnerkey = DataConverter.ToString(dr["Secret"]);
            ApiInfo.token = DataConverter.ToString(dr["Sessionkey"]);
            return ApiInfo;
        }
    }
}
