/*
 * Holds shared settings for the YonYou calls: the HTTP timeout, the per-branch API lookup, and
 * decryption of the configured connection string.
 */
using ECApi.YonYou.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using ComradeSoft.Common;
using System.Data;

namespace ECApi.YonYou.Utilities
{
    public class CommonAttribute
    {
        public CommonAttribute()
        { }

        /// <summary>
        /// Milliseconds, used as the HttpWebRequest timeout for both GET and POST, so 60 seconds.
        /// </summary>
        public const int TIMEOUT = 60000;
        public const int PAGENO = 1;
        public const int PAGESIZE = 30;

        static List<EntitiesApiInfo> listApiInfo = new List<EntitiesApiInfo>();

        /// <summary>
        /// 获得API参数
        /// </summary>
        /// <param name="BranchId">分支机构Id</param>
        /// <returns></returns>
        public static EntitiesApiInfo GetApiInfo(long BranchId)
        {
               EntitiesApiInfo ApiInfo = new EntitiesApiInfo();

                ComradeSoft.SqlClient.SQLHelper sql = new ComradeSoft.SqlClient.SQLHelper();

                // Each call queries GYAPISetting again for the branch's 用友 row. Only ApiUrl from
                // the first row is used, and having no row throws.
                string sqlStr = "SELECT * FROM GYAPISetting WHERE BranchId='" + BranchId.ToString() + "' AND PlatformType = '用友'";

                DataTable dtApi = sql.ExecuteDataTable(sqlStr);
                if (dtApi == null || dtApi.Rows.Count == 0)
                {
                    throw new Exception("找不到API参数信息！！！");
                }

                ApiInfo.BranchId = BranchId;
                ApiInfo.JstURL = DataConverter.ToString(dtApi.Rows[0]["ApiUrl"]);

            return ApiInfo;
        }

        /// <summary>
        /// When the configured connection string lacks the text "pwd", it is treated as
        /// AES-encrypted and replaced by its decryption. The check is case-sensitive, so a plain
        /// string is recognised only by that exact lowercase spelling.
        /// </summary>
        public static void LoadConnectionString()
        {
            string seedKey = "YOUR_AES_SEED_KEY";

            if (!ComradeSoft.SqlClient.Config.ConnectionString.Contains("pwd"))
            {
                //通过密钥解密ConnectionString
                ComradeSoft.SqlClient.Config._ConectionString = EncryptHelper.DecryptByAES(ComradeSoft.SqlClient.Config.ConnectionString, seedKey);
            }
        }
    }
}
