/*
 * A request for "order.fhck" that gives an order number together with the carrier code and
 * tracking number it was shipped with.
 */
namespace ECApi.Pritalia.Entities.Request.OrderData
{
    public class OrderFhckRequest : ApiRequest
    {
 
        /// <summary>
        /// 订单号
        /// </summary>
        public string order_sn { get; set; }

        /// <summary>
        /// 发货物流编码
        /// </summary>
        public string shipping_code { get; set; }

        /// <summary>
        /// 发货物流单号
        /// </summary>
        public string shipping_sn { get; set; }

        public OrderFhckRequest()
        {
            serviceType = "order.fhck";
        }
    }
}
