/*
 * Reads a branch's API settings from the GYAPISetting table for the platform fixed in the query
 * and copies that row onto EntitiesApiInfo. A branch with no such row gets an exception instead of
 * empty settings.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.CalneLia.Entities;
using System;
using System.Data;

namespace ECApi.CalneLia.Utilities
{
    /// <summary>
    /// Shared request constants and the branch's Guanyi settings.
    /// </summary>
    public class CommonAttribute
    {
        /// <summary>
        /// Request timeout in milliseconds: 60000 is one minute.
        /// </summary>
        public const int TIMEOUT = 60000;

        /// <summary>
        /// 获得API参数：GYAPISetting 中该分公司的管易设置
        /// </summary>
        /// <param name="BranchId">分支机构Id</param>
        public static EntitiesApiInfo GetApiInfo(long BranchId)
        {
            var pars = new SqlParameterList();
            pars.Add("BranchId", BranchId);
            DataTable dtApi = new SQLHelper().ExecuteDataTable("SELECT * FROM GYAPISetting WHERE BranchId = @BranchId AND PlatformType = '管易'", pars);
            if (dtApi == null || dtApi.Rows.Count == 0)
                throw new Exception("找不到API参数信息！！！");

            // The query has no ORDER BY, so a branch with several matching rows gets whichever row
            // comes back first.
            var dr = dtApi.Rows[0];
            var apiInfo = new EntitiesApiInfo();
            apiInfo.BranchId = BranchId;
            apiInfo.GYURL = DataConverter.ToString(dr["ApiUrl"]);
            apiInfo.Appkey = DataConverter.ToString(dr["Appkey"]);
            apiInfo.Secret = DataConverter.ToString(dr["Secret"]);
            apiInfo.Sessionkey = DataConverter.ToString(dr["Sessionkey"]);
            return apiInfo;
        }
    }
}
