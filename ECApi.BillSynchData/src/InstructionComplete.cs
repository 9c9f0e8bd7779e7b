/*
 * Fetches every bill-log row whose item number equals the given bill id and whose module is one of
 * the three listed. The rows are returned unchanged as InstructionCompleteBillInfo.
 */
using ECApi.Base;
using System.Collections.Generic;
using System.Text;
using ComradeSoft.SqlClient;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 指令完成
    /// </summary>
    public class InstructionComplete : IBillSynchData
    {
        public  SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string strPlatformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            var dal = new SQLHelper();
            StringBuilder strSql = new StringBuilder();

            strSql.Length = 0;
            strSql.AppendLine("SELECT * FROM GYAPIBillLog A ");
            // The result is not narrowed by platform. One bill id can match rows under more than
            // one of the listed modules, giving several rows.
            strSql.AppendLine("WHERE A.ItemNo = @BillId AND A.ModuleId IN ('CustomerSorting','PuReturnNotice','Instruction1')");

            var param = new SqlParameterList();
            param.Add("BillId", BillId);
            if (!string.IsNullOrWhiteSpace(strPlatformType)) param.Add("PlatformType", strPlatformType);
            var dt = dal.ExecuteDataTableUnCommitted(strSql.ToString(), param);
            return new SynchData(BillId, new
            {
                InstructionCompleteBillInfo = dt
            });
        }
    }

}
