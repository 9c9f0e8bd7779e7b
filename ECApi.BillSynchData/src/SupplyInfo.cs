/*
 * Loads basic supplier records for a list of supplier ids passed in dicWhere under SupplyIds. The
 * ids string is turned into a temporary table inside a TryOpenUnCommitted callback. ErpSupply rows
 * whose SupplyId appears in that table's Id column are returned as MainData, with the bill id
 * passed through.
 */
using System.Collections.Generic;
using System.Text;
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Data;
using ComradeSoft.Common;

namespace ECApi.BillSynchData
{
    public class SupplyInfo : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            long branchId = 0;
            string SupplyIds = "";
            string synchPlatform = "";

            if (dicWhere != null && dicWhere.ContainsKey("BranchId")) branchId = DataConverter.ToLong(dicWhere["BranchId"], 0);
            if (dicWhere != null && dicWhere.ContainsKey("SupplyIds")) SupplyIds = dicWhere["SupplyIds"];
            if (dicWhere != null && dicWhere.ContainsKey("SynchPlatform")) synchPlatform = dicWhere["SynchPlatform"];

            StringBuilder sbStr = new StringBuilder();

            // Starts as an empty table and is replaced by the query result inside the callback,
            // which captures it.
            DataTable dtMainData = new DataTable();

            SQLHelper.TryOpenUnCommitted(delegate (SQLHelper sqlHelper)
            {
                string tmpTableName = sqlHelper.CreateTmpTableByString(SupplyIds);

                //取主表信息

                sbStr.Length = 0;

                sbStr.AppendLine("SELECT A.SupplyId,A.SupplyName,A.SupplyCode,A.Contact,A.Tel");
                sbStr.AppendLine("FROM dbo.ErpSupply A");
                // EXISTS returns each supplier once, even if its id appears several times in the
                // list.
                sbStr.AppendLine("WHERE EXISTS(SELECT 1 FROM " + tmpTableName + " T WHERE A.SupplyId = T.Id)");

                dtMainData = sqlHelper.ExecuteDataTable(sbStr.ToString());
            });

            return new SynchData(BillId, new { MainData = dtMainData });
        }
    }
}
