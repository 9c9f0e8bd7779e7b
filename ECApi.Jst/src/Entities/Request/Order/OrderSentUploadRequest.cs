using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Order
{
    /// <summary>
    /// 上传已出库信息
    /// </summary>
    [Serializable]
    public class OrderSentUploadRequest : ApiRequest
    {
        /// <summary>
        /// The constructor fixes the shipment-upload endpoint and starts with an empty batch of
        /// shipment records.
        /// </summary>
        public OrderSentUploadRequest()
        {
            // This method name has no "jushuitan." prefix, unlike the order upload and cancel
            // requests, so the prefixes are not interchangeable.
            method = "ordersent.upload";
            NoNameData = new List<OrderSentUploadItem>();
        }
        /// <summary>
        /// Each item's modified is a non-nullable DateTime. If it is never set, it goes out as
        /// DateTime.MinValue rather than being left out.
        /// </summary>
        public List<OrderSentUploadItem> NoNameData { get; set; }
    }

    /// <summary>
    /// 上传已出库信息 数据实体类
    /// </summary>
    [Serializable]
    public class OrderSentUploadItem
    {
        /// <summary>
        /// 店铺编号
        /// </summary>
        public int shop_id { get; set; }
        /// <summary>
        /// 原始单号
        /// </summary>
        public string o_id { get; set; }

        /// <summary>
        /// 外部订单号
        /// </summary>
        public string so_id { get; set; }
        /// <summary>
        /// 物流编号
        /// </summary>
        public string lc_id { get; set; }
        /// <summary>
        /// 物流名称
        /// </summary>
        public string lc_name { get; set; }
        /// <summary>
        /// 物流单号
        /// </summary>
        public string l_id { get; set; }
        /// <summary>
        /// 发货时间
        /// </summary>
        public DateTime modified { get; set; }
    }
}
