/*
 * Builds the "skus.add" request. Its ApiData is the skuItems list serialized by JsonHelper, so
 * only the SKU entries are sent as data.
 */
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.GoodsData
{
    public class SkusAddRequest : ApiRequest
    {
        public SkusAddRequest()
        {
            serviceType = "skus.add";
        }
        public List<SkuItem> skuItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(skuItems);
            }

        }
    }

}
