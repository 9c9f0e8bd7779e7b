/*
 * Batch order-cancel request: the constructor sets the method name and an empty NoNameData list,
 * and callers add one shop id and outer order number pair per order.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Order
{
    /// <summary>
    /// 订单取消接口
    /// </summary>
    [Serializable]
    public class OrderCancelRequest : ApiRequest
    {
        public OrderCancelRequest()
        {
            method = "jushuitan.orders.cancel";
            // Creating the list here lets callers Add items straight away without a null check.
            NoNameData = new List<OrderCancelItem>();
        }
        public List<OrderCancelItem> NoNameData { get; set; }
    }

    /// <summary>
    /// 订单取消接口数据实体类
    /// </summary>
    [Serializable]
    public class OrderCancelItem
    {
        /// <summary>
        /// 店铺编号
        /// </summary>
        public int shop_id { get; set; }
        /// <summary>
        /// 外部订单号
        /// </summary>
        public string so_id { get; set; }
    }
}
