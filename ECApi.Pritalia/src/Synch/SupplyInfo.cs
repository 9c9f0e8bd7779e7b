/*
 * Sends supplier records to the remote platform and, when the post succeeds, adds the uploaded
 * suppliers to the local GYAPISupply mapping table. Upload maps MainData columns onto supplier
 * items and posts them in one request. ReLoad then loads a copy of the rows into a temp table and
 * inserts only new suppliers. Download is not supported.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Pritalia.Entities.Request;
using ECApi.Pritalia.Entities.Request.BasicData;
using ECApi.Pritalia.Entities.Response.BasicData;
using ECApi.Pritalia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.Pritalia.Synch
{
    public class SupplyInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {            
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable dtData = synchRequest.GetData<DataTable>("MainData");            
            // The copy feeds ReLoad's temp table, so it must carry SupplyCode, SupplyName and
            // SupplyId, which the insert reads.
            DataTable copyData = dtData.Copy();

            Dictionary<string, string> keyColumn = new Dictionary<string, string>();
            keyColumn.Add("SupplyCode", "ghsdm");
            keyColumn.Add("SupplyName", "ghsmc");
            keyColumn.Add("Contact", "lxr");
            keyColumn.Add("Tel", "sj");
            keyColumn.Add("SupplyId", "qd_id");

            SupplyAddRequest supplyAdd = new SupplyAddRequest();
            supplyAdd.BranchId = synchRequest.BranchId;
            supplyAdd.supplyItems = dtData.Comrade_ToListObject<SupplyItem>(keyColumn);       
            SynchResult synchResult = RequestUtility.PostGetJson(supplyAdd);
            if (synchResult.IsSuccess)
            {
                ReLoad(copyData, synchRequest.BranchId);

            }

            return synchResult;
        }

        
        /// <summary>
        /// Inserts only suppliers whose SupplyId is not yet in GYAPISupply, so existing rows keep
        /// their old code and name. GYCode and SupplyCode both take the uploaded SupplyCode. Two
        /// rows sharing a SupplyId in one upload are both inserted, since the check sees only rows
        /// already in the table.
        /// </summary>
        private void ReLoad(DataTable dtData,long BranchId)
        {
            SQLHelper sqlHelper = new SQLHelper();
            sqlHelper.TryOpen((p =>
            {
                string tempTableName = sqlHelper.DataTableToTempTable(dtData);

                StringBuilder insertSql = new StringBuilder();
                insertSql.Length = 0;
                insertSql.AppendLine("INSERT INTO dbo.GYAPISupply( GYCode ,GYName ,SupplyId,SupplyCode,SupplyName,UpdateTime,BranchId)");
                insertSql.AppendLine("SELECT A.SupplyCode,A.SupplyName,A.SupplyId,A.SupplyCode,A.SupplyName,GETDATE(),@BranchId");
                insertSql.AppendLine("FROM dbo." + tempTableName + " A");
                insertSql.AppendLine("WHERE NOT EXISTS(SELECT 1 FROM GYAPISupply T WHERE A.SupplyId = T.SupplyId)");
                sqlHelper.ExecuteNonQuery(insertSql.ToString(),new{ BranchId = BranchId });

            }));
        }
    }
}
