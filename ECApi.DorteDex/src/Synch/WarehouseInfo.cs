/*
 * Requests the WMS warehouse list by posting an empty item string with only the branch id; no bill
 * id is set, so the log carries an empty one.
 */
using ECApi.Base;
using ECApi.DorteDex.Entities.Request.BasicData;
using ECApi.DorteDex.Utilities;
using System;

namespace ECApi.DorteDex.Synch
{
    public class WarehouseInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotImplementedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            WarehousePushRequest request = new WarehousePushRequest();

            //仓库接口传空即为全量下载
            request.warehouseItems = "";
            request.BranchId = synchRequest.BranchId;
            return RequestUtility.PostGetJson(request);
        }
    }
}
