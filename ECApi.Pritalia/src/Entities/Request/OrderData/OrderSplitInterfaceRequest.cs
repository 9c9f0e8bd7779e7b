using System.Collections.Generic;

namespace ECApi.Pritalia.Entities.Request.OrderData
{
    /// <summary>
    /// Tells the service how an order's goods are split between shipping warehouses.
    /// </summary>
    public class OrderSplitInterfaceRequest : ApiRequest
    {
       /// <summary>
        /// 订单号
       /// </summary>
        public string order_sn { get; set; }

        /// <summary>
        /// 分货信息
        /// </summary>
        public List<OrderSplit> order_goods { get; set; }

        public OrderSplitInterfaceRequest()
        {
            serviceType = "order.split.interface";
        }
    }

    /// <summary>
    /// The lines in split_list all belong to the warehouse in fhck.
    /// </summary>
    public class OrderSplit
    {
        /// <summary>
        /// 分货仓库
        /// </summary>
        public string fhck { get; set; }

        /// <summary>
        /// 分货明细
        /// </summary>
        public List<SplitDetailItem> split_list { get; set; }
    }

    /// <summary>
    /// 分货明细
    /// </summary>
    public class SplitDetailItem
    {
        /// <summary>
        /// 数量
        /// </summary>
        public int num { get; set; }

        /// <summary>
        /// 唯品会SKU
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// （1：取货，2：缺货
        /// </summary>
        public int qh { get; set; }
    }
}
