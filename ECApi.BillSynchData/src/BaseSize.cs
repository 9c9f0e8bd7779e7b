/*
 * Reads every enabled base goods size, exposing its SizeClass as SizeRemark, and returns the rows
 * as dtMainData. BillId only labels the result and dicWhere is not used.
 */
using ECApi.Base;
using System.Collections.Generic;
using System.Text;
using ComradeSoft.SqlClient;
using System.Data;

namespace ECApi.BillSynchData
{
    public class BaseSize : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            SQLHelper sqlhelper = new SQLHelper();
            StringBuilder sbStr = new StringBuilder();
            sbStr.Length = 0;
            sbStr.AppendLine("SELECT A.SizeCode,A.Size,A.SizeClass AS SizeRemark");
            sbStr.AppendLine("FROM ErpBaseGoodsSize A");
            sbStr.AppendLine("WHERE A.IsEnable = 1 ");
            // IsEnable = 1 leaves out sizes whose flag is 0 or NULL.
            DataTable dt = sqlhelper.ExecuteDataTableUnCommitted(sbStr.ToString());

            return new SynchData(BillId, new { dtMainData = dt });
        }
    }
}
