using System;

namespace ECApi.CalneLia.Entities.Request.Trade
{
    /// <summary>
    /// 推送订单配置
    /// </summary>
    [Serializable]
    public class DeliverysUpdateRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. There is no paging, because this request changes a single
        /// delivery picked by code.
        /// </summary>
        public DeliverysUpdateRequest()
        {
            // The service method that updates a delivery's express company, tracking number and
            // state entries.
            method = "gy.erp.trade.deliverys.update";
        }

        /// <summary>
        /// 发货单编码
        /// </summary>
        public string code { get; set; }


        /// <summary>
        /// 快递公司编码
        /// </summary>
        public string express_code { get; set; }


        /// <summary>
        /// 快递单号
        /// </summary>
        public string mail_no { get; set; }

        /// <summary>
        /// 状态参数列表
        /// </summary>
        public state_param[] deliverys_state_paramlist { get; set; }

    }

    /// <summary>
    /// One state entry per processing step. The lower-case name is kept as it stands, so the
    /// element name used for serialization stays the same.
    /// </summary>
    public class state_param
    {
        /// <summary>
        /// 环节代码
        /// </summary>
        public int area_id { get; set; }


        /// <summary>
        /// 操作人
        /// </summary>
        public string Operator { get; set; }


        /// <summary>
        /// 操作环节发生时间
        /// </summary>
        public DateTime operator_date { get; set; }


        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }
    }
}
