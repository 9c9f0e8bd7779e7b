/*
 * Push request for customer returns whose body is just the CustomerReturnItems string, which
 * CustomerReturn sets to the bill id.
 */
namespace ECApi.DorteDex.Entities.Request.OrderData
{
    public class CustomerReturnRequest : ApiRequest
    {
        public CustomerReturnRequest()
        {
            serviceType = "dortedex/return/push";
        }
        public string CustomerReturnItems { get; set; }

        public override string ApiData
        {
            get
            {
                return CustomerReturnItems;
            }
        }
    }
}
