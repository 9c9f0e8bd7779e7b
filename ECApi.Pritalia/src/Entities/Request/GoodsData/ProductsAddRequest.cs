/*
 * Builds the "products.add" request. Its ApiData returns JsonHelper's JSON of productsItems, so
 * the product entries alone make up the payload.
 */
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.GoodsData
{
    public class ProductsAddRequest : ApiRequest
    {
        public ProductsAddRequest()
        {
            serviceType = "products.add";
        }

        public List<ProductsItem> productsItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(productsItems);
            }

        }
    }
}
