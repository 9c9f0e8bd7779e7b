/*
 * Builds an order cancel request from a typed OrderCancelItem, naming the warehouse, order type
 * and order ID, which ApiData serializes through JsonHelper.
 */
using ECApi.Base;

namespace ECApi.DorteDex.Entities.Request.OrderData
{
    public class OrderCancelRequest: ApiRequest
    {
        public OrderCancelRequest()
        {
            serviceType = "dortedex/order/cancel";
        }

        public OrderCancelItem orderCancelItems { get; set; }

        public override string ApiData
        {
            // Runs on each read of ApiData, so the payload always reflects the item's current
            // field values.
            get { return ComradeSoft.Common.JsonHelper.SerializeObject(orderCancelItems); }
        }
    }

    public class OrderCancelItem
    {
        public string warehouseId { get; set; }
        public string orderType { get; set; }
        public string orderId { get; set; }
    }
}
