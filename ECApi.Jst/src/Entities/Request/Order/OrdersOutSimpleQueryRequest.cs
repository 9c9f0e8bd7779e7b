using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Order
{
    /// <summary>
    /// 批量查询访客订单
    /// </summary>
    [Serializable]
    public class OrdersOutSimpleQueryRequest : ApiRequest
    {
        /// <summary>
        /// Paging defaults to the first page of 30 rows. Page numbering starts at 1, not 0.
        /// </summary>
        public OrdersOutSimpleQueryRequest()
        {
            // The first page is 1. Passing 0 does not mean "first page".
            page_index = 1;
            // Default batch size is 30. Fetching more means raising this value or walking through
            // page_index.
            page_size = 30;
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "orders.out.simple.query";
        }
        /// <summary>
        /// 原始单号集合(优先(O开头) 内部单号集合 可以传数组 之后可能不用)
        /// </summary>
        public List<string> so_ids  { get; set; }

        /// <summary>
        /// 店铺编号 (如果传了 O-ID 而没传 shop id 那只能返回该应用下店铺的订单)
        /// </summary>
        public string shop_id { get; set; }
       
        /// <summary>
        /// 集合List 字符串枚举:当参数 so_ids 和 o_ids 都为空时开放此参数  全部,WaitConfirm=> '等待卖家合并/拆分', Created=> '等待出库', Sent=> '已出库', Cancelled=> '取消出库',AML=> '申请物流单号', PickAWB=> '取单成功', Confirmed=> '认可',WaitSellerAgree=> '等卖家同意/等修改',Question=> '问题单', SellerRefused=> '已拒绝',Locked=> '锁定',WaitLock=> '待审核',Lock=> '审核不通过',WaitSellerReceive=> '客户要求退货/换货',WaitReceive=> '收货不良/待收货',Feedback=> '售后处理中',Receive=> 'RECEIVE 退货收货入库 If=> 'EXCHANGE 换货订单 OutOfStock=> 'OUTOFSTOCK 缺货订单   
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 第几页
        /// </summary>
        public int page_index { get; set; }
        /// <summary>
        ///    页大小
        /// </summary>
        public int page_size { get; set; }
        /// <summary>
        /// 修改时间起始 (当 O_ID 和 SO_ID 为空时使用)
        /// </summary>
        public DateTime? modified_begin  { get; set; }
        /// <summary>
        ///  修改时间结束
        /// </summary>
        public DateTime? modified_end { get; set; }
    }
}
