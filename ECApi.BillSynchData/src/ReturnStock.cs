/*
 * Builds synch data for this bill type from the bill id alone: the payload is null and dicWhere is
 * not read.
 */
using System.Collections.Generic;
using ECApi.Base;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 退货入库单
    /// </summary>
    public class ReturnStock : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            return new SynchData(BillId, null);
        }
    }
}
