using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Order
{
    /// <summary>
    /// 修改合作仓
    /// </summary>
    [Serializable]
    public class OrdersModifywmsuUploadRequest : ApiRequest
    {
        /// <summary>
        /// Only the method name is set here. NoNameData stays null until the caller assigns a list,
        /// unlike the other upload requests.
        /// </summary>
        public OrdersModifywmsuUploadRequest()
        {
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "orders.modifywms.upload";
        }
        /// <summary>
        /// 聚水潭单编号
        /// </summary>
        public List<OrdersModifywmsuUploadItem>  NoNameData { get; set; }
    }

    /// <summary>
    /// 合作仓 数据实体类
    /// </summary>
    [Serializable]
    public class OrdersModifywmsuUploadItem
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public int o_id { get; set; }
        /// <summary>
        /// 合作仓编号
        /// </summary>
        public int  wms_co_id { get; set; }
    }
}
