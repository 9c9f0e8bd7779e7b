/*
 * Builds the "cats.add" request. Its ApiData returns JsonHelper's JSON of catsItems, so the
 * category entries alone make up the payload.
 */
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    public class CatsAddRequest : ApiRequest
    {
        public CatsAddRequest()
        {
            serviceType = "cats.add";
        }
        public List<CatsItem> catsItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(catsItems);
            }

        }
    }
}
