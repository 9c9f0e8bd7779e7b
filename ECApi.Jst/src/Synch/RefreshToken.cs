/*
 * Asks the remote API to refresh the access token for the request's branch. The response code and
 * message are returned as the result, with code 0 meaning success. No bill data is read, and
 * Download is not supported.
 */
using ECApi.Base;
using ECApi.Jst.Entities.Request.BasicData;
using ECApi.Jst.Entities.Response;
using ECApi.Jst.Entities.Response.BasicData;
using ECApi.Jst.Utilities;
using System;

namespace ECApi.Jst.Synch
{
    /// <summary>
    /// 聚水潭令牌刷新接口
    /// </summary>
    public class RefreshToken : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            var sr = new SynchResult();

            // Only BranchId is copied from synchRequest; the refresh needs no other input.
            var request = new RefreshTokenRequest();
            request.BranchId = synchRequest.BranchId;

            var jstResult = RequestUtility.PostGetJson<RefreshTokenResponse>(request);
            if (jstResult.code == 0)
            {
                sr.IsSuccess = true;
                // On success, the API's msg is still passed through as errorDesc.
                sr.errorDesc = jstResult.msg;
            }
            else
            {
                sr.IsSuccess = false;
                sr.errorDesc = jstResult.msg;
            }
            return sr;
        }
    }
}
