/*
 * A request that carries only an order code. Its service type is set to the class's own name.
 */
namespace ECApi.Pritalia.Entities.Request.GoodsData
{
    public class UpdateSalesRefundRequest : ApiRequest
    {
        public string orderCode { get; set; }

        public UpdateSalesRefundRequest()
        {
            serviceType = "UpdateSalesRefundRequest";
        }
    }

    
}
