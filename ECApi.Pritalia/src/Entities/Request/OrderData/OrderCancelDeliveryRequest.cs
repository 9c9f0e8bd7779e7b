/*
 * A request for "order.cancel.delivery" that identifies the order by transaction number, source
 * type and external order number. It has no ApiData override, so the base ApiRequest decides how
 * these fields are sent.
 */
namespace ECApi.Pritalia.Entities.Request.OrderData
{
    public class OrderCancelDeliveryRequest : ApiRequest
    {
        /// <summary>
        /// 交易号
        /// </summary>
        public string deal_code { get; set; }

        /// <summary>
        /// 来源类型
        /// </summary>
        public string ly_type { get; set; }

        /// <summary>
        /// 外部订单编号
        /// </summary>
        public string order_sn { get; set; }

        public OrderCancelDeliveryRequest()
        {
            serviceType = "order.cancel.delivery";
        }
    }
}
