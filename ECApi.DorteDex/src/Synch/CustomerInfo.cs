/*
 * Pushes customer master data to the WMS through RequestUtility.PostGetJson with an empty item
 * string and the caller's branch and bill ids; Download is not implemented.
 */
using ECApi.Base;
using ECApi.DorteDex.Entities;
using ECApi.DorteDex.Entities.Request.BasicData;
using ECApi.DorteDex.Utilities;
using System;

namespace ECApi.DorteDex.Synch
{
    public class CustomerInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotImplementedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            CustomerPushRequest request = new CustomerPushRequest();

            //省略版推送，客户接口需要任意传一个不为空的参数
            request.customerItems = "";
            request.BranchId = synchRequest.BranchId;
            request.billId = synchRequest.BillId;
            // WMS failures come back in the result as they are; exceptions from the post propagate
            // after being logged.
            return RequestUtility.PostGetJson(request);
        }
    }
}
