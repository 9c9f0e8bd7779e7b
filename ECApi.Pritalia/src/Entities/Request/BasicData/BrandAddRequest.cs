/*
 * Builds the "brands.add" request. Its ApiData is only the brandItems list serialized by
 * JsonHelper, so the brand entries are the whole payload.
 */
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    public class BrandAddRequest : ApiRequest
    {
        public BrandAddRequest()
        {
            serviceType = "brands.add";
        }
        public List<BrandItem> brandItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(brandItems);
            }

        }
    }
}
