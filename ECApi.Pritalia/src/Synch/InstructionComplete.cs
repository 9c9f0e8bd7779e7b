/*
 * Cancels a purchase-return notice remotely once its original upload is known to have succeeded.
 * Upload reads GYAPIBillLog for the bill id under three module ids. When there is no record, or
 * the first record is a failure, it returns success with a skip message. Otherwise it posts a
 * CgthtzdCancelRequest whose single item carries the bill id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using ECApi.Base;
using ECApi.Pritalia.Utilities;
using ECApi.Pritalia.Entities.Request.PurchaseData;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
namespace ECApi.Pritalia.Synch
{
    public class InstructionComplete : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();
            StringBuilder SQLString = new StringBuilder();
            DataTable dtBillLog = new DataTable();
            SQLString.Length = 0;
            SQLString.AppendLine("SELECT ExceptionMsg,IsSuccee FROM GYAPIBillLog A ");
            SQLString.AppendLine("WHERE A.ItemNo = @BillId AND A.ModuleId IN ('CustomerSorting','PuReturnNotice','Instruction1')");
            // The bill id is matched against ItemNo across the three modules that may have
            // uploaded it.
            dtBillLog = new SQLHelper().ExecuteDataTable(SQLString.ToString(), new { BillId = synchRequest.BillId });
            if (dtBillLog == null || dtBillLog.Rows.Count == 0)
            {
                result.IsSuccess = true;
                result.errorDesc = "404系统跳过:单据未上传";
                return result;
            }
            else
            {
                // Only the first row is examined; the query has no ORDER BY, so with several log
                // rows the database decides which one.
                DataRow drBillLog = dtBillLog.Rows[0];

                if (!DataConverter.ToBool(drBillLog["IsSuccee"]))
                {
                    // A failed original upload is reported as success so this bill is skipped
                    // rather than retried.
                    result.IsSuccess = true;
                    result.errorDesc = "原单据上传失败，跳过上传";
                    return result;
                }

                var reqNotice = new CgthtzdCancelRequest();
                reqNotice.pftzdItems = new List<CgthtzdCancelItem>();
                reqNotice.BranchId = synchRequest.BranchId;
                reqNotice.pftzdItems.Add(new CgthtzdCancelItem
                {
                    djbh = synchRequest.BillId
                });

                reqNotice.billId = synchRequest.BillId;
                return RequestUtility.PostGetJson(reqNotice);
            }
        }
    }
}
