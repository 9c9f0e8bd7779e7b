/*
 * Builds the "seasons.add" request. Its ApiData is the seasonsItem list serialized by JsonHelper,
 * so the season entries alone form the payload.
 */
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    public class SeasonsAddRequest : ApiRequest
    {
        public SeasonsAddRequest()
        {
            serviceType = "seasons.add";
        }
        public List<SeasonsItem> seasonsItem { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(seasonsItem);
            }

        }
    }
}
