/*
 * Pushes supplier master data to the WMS, sending the caller's bill id or, when that is blank, a
 * comma-joined SupplyId list from MainData; without either the body stays blank.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.DorteDex.Entities.Request.BasicData;
using ECApi.DorteDex.Utilities;
using System;
using System.Data;

namespace ECApi.DorteDex.Synch
{
    public class SupplyInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotImplementedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            string supplyNo = synchRequest.BillId;
            if (string.IsNullOrWhiteSpace(supplyNo))
            {
                DataTable MainData = synchRequest.GetData<DataTable>("MainData");
                if(MainData != null)
                {
                    supplyNo = MainData.Comrade_Join("SupplyId", ",");
                }
            }

            SupplyPushRequest request = new SupplyPushRequest();
            request.supplyItems = supplyNo;
            // No billId is set on the request, so the log entry stores an empty bill id.
            request.BranchId = synchRequest.BranchId;
            return RequestUtility.PostGetJson(request);
        }
    }
}
