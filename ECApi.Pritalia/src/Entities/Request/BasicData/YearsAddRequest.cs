/*
 * Builds the "years.add" request. Its ApiData is the yearItems list serialized by JsonHelper, so
 * only the year entries are sent as data.
 */
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    public class YearsAddRequest : ApiRequest
    {
        public YearsAddRequest()
        {
            serviceType = "years.add";
        }
        public List<YearsItem> yearItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(yearItems);
            }

        }
    }
}
