/*
 * Builds the supply push request: the constructor fixes serviceType, and ApiData returns
 * supplyItems exactly as set, with no serialization.
 */
using ECApi.Base;

namespace ECApi.DorteDex.Entities.Request.BasicData
{
    public class SupplyPushRequest : ApiRequest
    {
        public SupplyPushRequest()
        {
            serviceType = "dortedex/supply/push";
        }

        public string supplyItems { get; set; }

        public override string ApiData
        {
            get { return supplyItems; }
        }
    }
}
