/*
 * Reads the top-level goods time categories and returns them as dtMainData. The query takes no
 * parameters, so BillId only labels the result and dicWhere is not used.
 */
using ECApi.Base;
using System.Collections.Generic;
using System.Text;
using ComradeSoft.SqlClient;
using System.Data;

namespace ECApi.BillSynchData
{
    public class BaseYears : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            SQLHelper sqlhelper = new SQLHelper();
            StringBuilder sbStr = new StringBuilder();
            sbStr.Length = 0;
            sbStr.AppendLine("SELECT A.TimeCategoryCode,A.TimeCategoryName");
            sbStr.AppendLine("FROM ErpBaseGoodsTimeCategory A");
            // Top level means ParentId is 0 or NULL; rows with any other ParentId are child
            // categories and are left out.
            sbStr.AppendLine("WHERE A.ParentId = 0 OR A.ParentId IS NULL");
            DataTable dt = sqlhelper.ExecuteDataTableUnCommitted(sbStr.ToString());

            return new SynchData(BillId, new { dtMainData = dt });
        }
    }
}
