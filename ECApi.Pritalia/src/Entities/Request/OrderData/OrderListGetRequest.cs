/*
 * A paged query for "order.list.get" over a nullable modification-time window. It can be narrowed
 * by shop code or order number, and not_decrypt controls whether the listed personal fields come
 * back encrypted.
 */
using System;

namespace ECApi.Pritalia.Entities.Request.OrderData
{
    /// <summary>
    /// pageNo and pageSize are long and stay 0 unless the caller sets them. The comments on them
    /// show 1 and 500 as example values.
    /// </summary>
    public class OrderListGetRequest : ApiRequest
    {  
        
        /// <summary>
        /// 起始计算时间
        /// </summary>
        public DateTime? startModified { get; set; }

        /// <summary>
        /// 结束计算时间
        /// </summary>
        public DateTime? endModified { get; set; }

        /// <summary>
        /// 1
        /// </summary>
        public long pageNo { get; set; }

        /// <summary>
        /// 500
        /// </summary>
        public long pageSize { get; set; }

        /// <summary>
        /// - 可根据导购商城店铺编号进行过滤返回
        /// </summary>
        public string sd_code { get; set; }

        /// <summary>
        /// - 根据订单号进行查询
        /// </summary>
        public string orderSn { get; set; }

        /// <summary>
        /// - 任意值时不返回加密信息，不设置则返回。加密字段为：consignee,address,user_name,email,mobile,tel
        /// </summary>
        public int? not_decrypt { get; set; }


        public OrderListGetRequest()
        {
            serviceType = "order.list.get";
        }
    }
}
