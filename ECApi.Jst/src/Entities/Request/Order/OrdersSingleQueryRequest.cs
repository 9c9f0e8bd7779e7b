using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Order
{
    /// <summary>
    /// 批量查询普通订单
    /// </summary>
    [Serializable]
    public class OrdersSingleQueryRequest : ApiRequest
    {
        /// <summary>
        /// Same paging defaults as the other order queries: page 1, 30 rows.
        /// </summary>
        public OrdersSingleQueryRequest()
        {
            // Pages are numbered from 1.
            page_index = 1;
            // Default of 30 rows per page.
            page_size = 30;
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "orders.single.query";
        }
        /// <summary>
        /// 店铺编号
        /// </summary>
        public string shop_id { get; set; }
        /// <summary>
        /// 内部单号，优先(O开头)
        /// </summary>
        public List<string> so_ids { get; set; }
        /// <summary>
        /// 第几页
        /// </summary>
        public int page_index { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        public int page_size { get; set; }
        /// <summary>
        /// 修改时间起始 (当 O_ID 和 SO_ID 为空时使用)
        /// </summary>
        public DateTime? modified_begin { get; set; }
        /// <summary>
        /// 修改时间结束 (当 O_ID 和 SO_ID 为空时使用)
        /// </summary>
        public DateTime? modified_end { get; set; }
        /// <summary>
        /// 字符串枚举:当参数 so_ids 和 o_ids 都为空时开放此参数 全部,WaitConfirm=> '等待卖家合并/拆分', Created=> '等待出库', Sent=> '已出库', Cancelled=> '取消出库',AML=> '申请物流单号', PickAWB=> '取单成功', Confirmed=> '认可',WaitSellerAgree=> '等卖家同意/等修改',Question=> '问题单', SellerRefused=> '已拒绝',Locked=> '锁定',WaitLock=> '待审核',Lock=> '审核不通过'
        /// </summary>
        public string status { get; set; }
    }
}
