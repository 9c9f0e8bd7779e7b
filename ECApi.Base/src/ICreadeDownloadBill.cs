/*
 * Contract that takes one DBillData and reports the outcome as a SynchResult.
 */
using ComradeSoft.Common;
namespace ECApi.Base
{
    public interface ICreadeDownloadBill
    {
        SynchResult CreadeDownloadBill(DBillData billData);
    }
}
