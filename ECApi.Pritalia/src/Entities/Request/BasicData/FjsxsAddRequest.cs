/*
 * Builds the "fjsxs.add" request. Its ApiData returns JsonHelper's JSON of the fjsxsItems list,
 * and those entries are the whole payload.
 */
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    public class FjsxsAddRequest : ApiRequest
    {
        public FjsxsAddRequest()
        {
            serviceType = "fjsxs.add";
        }
        public List<fjsxsItem> fjsxsItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(fjsxsItems);
            }

        }
    }
}
