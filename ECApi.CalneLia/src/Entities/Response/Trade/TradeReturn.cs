using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    /// <summary>
    /// 【退单列表】退单明细及物品
    /// </summary>
    [Serializable]
    public class TradeReturn
    {
        /// <summary>
        /// 单据编码
        /// </summary>
        public String code { get; set; }

        /// <summary>
        /// 退货原因|String(1024)|是
        /// </summary>		
        public String reason { get; set; }

        /// <summary>
        /// 创建时间|DateTime|是
        /// </summary>		
        public DateTime? create_date { get; set; }

        /// <summary>
        /// 审核时间|DateTime|否
        /// </summary>		
        public DateTime? approve_date { get; set; }

        /// <summary>
        /// 收货时间|DateTime|否
        /// </summary>		
        public DateTime? receive_date { get; set; }

        /// <summary>
        /// 收货状态|Int||是
        /// </summary>		
        public int receive { get; set; }

        /// <summary>
        /// 店铺名称|String(50)|是
        /// </summary>		
        public String shop_name { get; set; }

        /// <summary>
        /// 店铺编码|String(10)|是
        /// </summary>		
        public String shop_code { get; set; }

        /// <summary>
        /// 平台用户名|String(16)|是
        /// </summary>		
        public String platform_code { get; set; }

        /// <summary>
        /// VIP昵称|String(32)|是
        /// </summary>		
        public String vip_code { get; set; }

        /// <summary>
        /// 入库仓库|String(10)|是
        /// </summary>		
        public String warehousein_code { get; set; }

        /// <summary>
        /// 出库仓库|String(10)|是
        /// </summary>		
        public String warehouseout_code { get; set; }

        /// <summary>
        /// 物流名称|String(20)|是
        /// </summary>		
        public String express_code { get; set; }

        /// <summary>
        /// 物流单号|String(50)|是
        /// </summary>		
        public String express_num { get; set; }

        /// <summary>
        /// 电话|String(64)|否
        /// </summary>		
        public String receiver_phone { get; set; }

        /// <summary>
        /// Return lines reuse Item, whose money fields are double, while Order uses decimal.
        /// </summary>
        public Item[] details { get; set; }

        /// <summary>
        /// Return payments use PayMent with a double amount and a string pay_time; parse the time
        /// before comparing.
        /// </summary>
        public PayMent[] payments { get; set; }

        /// <summary>
        /// 退单类型|String(40)|否
        /// </summary>		
        public string return_type { get; set; }

        /// <summary>
        /// 同意拒绝|String(40)|否
        /// </summary>		
        public string agree_refuse { get; set; }


        /// <summary>
        /// 相关订单单号|String(40)|否
        /// </summary>		
        public string order_code { get; set; }

        /// <summary>
        /// 备注|String(40)|否
        /// </summary>		
        public string note { get; set; }
    }
}
