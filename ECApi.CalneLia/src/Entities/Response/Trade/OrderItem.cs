using System;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    /// <summary>
    /// 【订单列表】订单明细
    /// </summary>
    [Serializable]
    public class OrderItem
    {
        /// <summary>
        /// 商品子订单OMS编号
        /// </summary>
        public String oid { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public Double qty { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public decimal price { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public String note { get; set; }

        /// <summary>
        /// 物品名称简称
        /// </summary>
        public String item_simple_name { get; set; }

        /// <summary>
        /// 物品编码
        /// </summary>
        public String item_code { get; set; }

        /// <summary>
        /// 物品名称
        /// </summary>
        public String item_name { get; set; }

        /// <summary>
        /// 规格编码
        /// </summary>
        public String sku_code { get; set; }

        /// <summary>
        /// 规格名称
        /// </summary>
        public String sku_name { get; set; }

        /// <summary>
        /// 邮费
        /// </summary>
        public String post_fee { get; set; }

        /// <summary>
        /// 优惠费
        /// </summary>
        public String discount_fee { get; set; }

        /// <summary>
        /// 优惠后价格
        /// </summary>
        public String amount_after { get; set; }

        /// <summary>
        /// 已退货量
        /// </summary>
        public Double refund { get; set; }

        /// <summary>
        /// 平台物品编码
        /// </summary>
        public string platform_item_name { get; set; }

        /// <summary>
        /// 平台规格编码
        /// </summary>
        public string platform_sku_name { get; set; }
    }
}
