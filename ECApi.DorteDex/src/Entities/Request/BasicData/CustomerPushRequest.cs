/*
 * Builds the customer push request: the constructor fixes serviceType, and ApiData returns
 * customerItems exactly as set, with no serialization.
 */
using ECApi.Base;

namespace ECApi.DorteDex.Entities.Request.BasicData
{
    public class CustomerPushRequest: ApiRequest
    {
        public CustomerPushRequest()
        {
            serviceType = "dortedex/customer/push";
        }

        public string customerItems { get; set; }

        public override string ApiData
        {
            get { return customerItems; }
        }
    }
}
