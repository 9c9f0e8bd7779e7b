/*
 * Pushes a customer return bill to the WMS after a chain of gates on the first MainData row:
 * warehouse and shop limits via BillVerifyHelper, then the virtual-warehouse flag, then the
 * account type. Only self-operated (自营) accounts reach RequestUtility.PostGetJson; every other
 * gate returns without sending anything.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.DorteDex.Entities.Request.OrderData;
using ECApi.DorteDex.Utilities;
using System;
using System.Data;

namespace ECApi.DorteDex.Synch
{
    public class CustomerReturn : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotImplementedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable MainData = synchRequest.GetData<DataTable>("MainData");
            // A warehouse or shop outside the WMS restrictions returns its "404系统跳过" message
            // before anything is sent. The call throws when the table is missing or empty.
            string checkResult = Utilities.BillVerifyHelper.CheckMainInfo(MainData, synchRequest.BranchId, "WarehouseId", "CustomerId");
            if (!string.IsNullOrEmpty(checkResult))
            {
                SynchResult result1 = new SynchResult();
                result1.IsSuccess = false;
                result1.errorDesc = checkResult;
                return result1;
            }

            DataRow drMainData = MainData.Rows[0];

            bool IsVirtual = DataConverter.ToBool(drMainData["IsVirtual"]);

            // A virtual warehouse is reported as a failure with the 404系统跳过 prefix, the same
            // prefix OrderCancelInfo looks for in GYAPIBillLog messages.
            if (IsVirtual)
            {
                SynchResult result2 = new SynchResult();
                result2.IsSuccess = false;
                result2.errorDesc = "404系统跳过:虚拟仓库不推送WMS";
                return result2;
            }

            string AccountType = DataConverter.ToString(drMainData["AccountType"]);
            if (AccountType == "自营")
            {
                CustomerReturnRequest request = new CustomerReturnRequest();
                // The bill id is both the request body and the log key.
                request.CustomerReturnItems = synchRequest.BillId;
                request.BranchId = synchRequest.BranchId;
                request.billId = synchRequest.BillId;
                return RequestUtility.PostGetJson(request);
            }
            else
            {
                // Non-self-operated shops are reported as success, unlike the virtual-warehouse
                // case.
                SynchResult result2 = new SynchResult();
                result2.IsSuccess = true;
                result2.errorDesc = "非自营店铺跳过";
                return result2;
            }
        }
    }
}
