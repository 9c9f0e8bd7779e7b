/*
 * Builds the "suppliers.add" request. Its ApiData returns JsonHelper's JSON of supplyItems, so the
 * supplier entries alone form the payload.
 */
using System.Collections.Generic;
using ComradeSoft.Common;


namespace ECApi.Pritalia.Entities.Request.BasicData
{
    public class SupplyAddRequest : ApiRequest
    {
        public SupplyAddRequest()
        {
            serviceType = "suppliers.add";
        }
        public List<SupplyItem> supplyItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(supplyItems);
            }

        }
    }
}
