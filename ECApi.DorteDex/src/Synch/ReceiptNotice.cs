/*
 * Pushes a receipt notice to the WMS with the bill id as both body and log key; a virtual
 * warehouse on the first MainData row returns a 404系统跳过 failure instead.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.DorteDex.Entities.Request.PurchaseData;
using ECApi.DorteDex.Utilities;
using System;
using System.Data;

namespace ECApi.DorteDex.Synch
{
    public class ReceiptNotice : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotImplementedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable MainData = synchRequest.GetData<DataTable>("MainData");
            // MainData must exist with a row; unlike CustomerReturn, no warehouse or shop limit
            // check runs before the push.
            DataRow drMainData = MainData.Rows[0];
            bool IsVirtual = DataConverter.ToBool(drMainData["IsVirtual"]);
            if (IsVirtual)
            {
                SynchResult result2 = new SynchResult();
                result2.IsSuccess = false;
                result2.errorDesc = "404系统跳过:虚拟仓库不推送WMS";
                return result2;
            }

            ReceiptNoticePushRequest request = new ReceiptNoticePushRequest();
            request.receiptNoticeItems = synchRequest.BillId;
            request.BranchId = synchRequest.BranchId;
            request.billId = synchRequest.BillId;
            return RequestUtility.PostGetJson(request);
        }
    }
}
