/*
 * Request for the service "kctzd.add" that sends a batch of KctzdItem entries. ApiData is
 * overridden, so the payload is the list itself, a JSON array, not an object that wraps it.
 */
namespace ECApi.Pritalia.Entities.Request.StockData
{
    using Newtonsoft.Json;
    using ECApi.Base;
    using ECApi.Pritalia.Entities.Response;
    using System.Collections.Generic;
    using ComradeSoft.Common;

    public class KctzdAddRequest : ApiRequest
    {
        public KctzdAddRequest()
        {
            this.serviceType = "kctzd.add";
        }

        public List<KctzdItem> kctzdItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(kctzdItems);
            }
        }
    }
}
