using System.Collections.Generic;

namespace ECApi.Pritalia.Entities.Request.OrderData
{
    /// <summary>
    /// Derives from ApiRequest although its name says response. It only holds a list of order
    /// detail items.
    /// </summary>
    public class OrderDetailGetResponse : ApiRequest
    {
        /// <summary>
        /// The caller fills this; nothing in the class sets it.
        /// </summary>
        public List<OrderDetailGetItem> orderDetails { get; set; }
    }

    /// <summary>
    /// One order's status and shipping data. The internal and external order numbers are kept
    /// separately.
    /// </summary>
    public class OrderDetailGetItem
    {  
        /// <summary>
        /// 内部订单编号
        /// </summary>
        public string e3_order_sn { get; set; }

        /// <summary>
        /// 外部订单编号
        /// </summary>
        public string order_sn { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public int order_status { get; set; }

        /// <summary>
        /// 配物流状态
        /// </summary>
        public int shipping_status { get; set; }

        /// <summary>
        /// 物流编码     
        /// </summary>
        public string shipping_code { get; set; }

        /// <summary>
        /// 物流单号
        /// </summary>
        public string shipping_sn { get; set; }

        /// <summary>
        /// 发货仓库
        /// </summary>
        public string fhck { get; set; }

        /// <summary>
        /// 来源类型名称
        /// </summary>
        public string lylx_name { get; set; }


    }
}
