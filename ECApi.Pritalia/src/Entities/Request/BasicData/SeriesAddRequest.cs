/*
 * Builds the "series.add" request. Its ApiData returns JsonHelper's JSON of the seriesItem list,
 * so only the series entries are sent as data.
 */
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    public class SeriesAddRequest : ApiRequest
    {
        public SeriesAddRequest()
        {
            serviceType = "series.add";
        }
        public List<SeriesItem> seriesItem { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(seriesItem);
            }

        }
    }
}
