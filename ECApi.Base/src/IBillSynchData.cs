/*
 * Contract that builds SynchData for one bill id, with optional string-keyed conditions that
 * default to null.
 */
using System.Collections.Generic;

namespace ECApi.Base
{
    public interface IBillSynchData
    {
        SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere=null);
    }
}
