/*
 * Returns synch data that holds only the given bill id, with a null payload, and ignores dicWhere.
 */
using System.Collections.Generic;
using ECApi.Base;

namespace ECApi.BillSynchData
{
    public class Alnotec : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            return new SynchData(BillId, null);
        }
    }
}
