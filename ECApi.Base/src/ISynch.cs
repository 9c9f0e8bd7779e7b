/*
 * Contract pairing an upload and a download, each with its own request type and a SynchResult
 * reply.
 */
using ComradeSoft.Common;

namespace ECApi.Base
{
    public interface ISynch
    {
        SynchResult Upload(SynchUpload synchRequest);
        SynchResult Download(SynchDownload synchDownload);
    }
}
