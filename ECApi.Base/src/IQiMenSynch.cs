/*
 * Contract for a Qimen-side download, taking a SynchDownload request and returning a SynchResult.
 */
namespace ECApi.Base
{
    public interface IQiMenSynch
    {
        SynchResult QimenDownload(SynchDownload synchDownload);
    }
}
