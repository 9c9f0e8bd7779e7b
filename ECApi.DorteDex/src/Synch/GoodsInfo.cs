/*
 * Pushes goods master data to the WMS, sending either the caller's bill id or, when that is blank,
 * a comma-joined GoodsNo list from the GoodsMain table.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.DorteDex.Entities.Request.GoodsData;
using ECApi.DorteDex.Utilities;
using System;
using System.Data;

namespace ECApi.DorteDex.Synch
{
    public class GoodsInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotImplementedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            string GoodsNo = synchRequest.BillId;
            if (string.IsNullOrWhiteSpace(GoodsNo))
            {
                DataTable MainData = synchRequest.GetData<DataTable>("GoodsMain");
                if (MainData != null)
                {
                    GoodsNo = MainData.Comrade_Join("GoodsNo", ",");
                }
            }
            // Clears BillId on the caller's request object; the push request sets no billId, so
            // SaveLog stores an empty one.
            synchRequest.BillId = "";
            GoodsPushRequest request = new GoodsPushRequest();
            request.BranchId = synchRequest.BranchId;
            request.goodsItems = GoodsNo;
            return RequestUtility.PostGetJson(request);
        }
    }
}
