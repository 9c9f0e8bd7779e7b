/*
 * Row type for one line of a shipment bill, held in GYAPIDelivery.Details and keyed by an identity
 * AutoId. dCode and code are both required, and the line also carries its own warehouse, time,
 * item and sku data, amounts, order type, platform code and deal date.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 出货单详情
    /// </summary>
    [PK("AutoId",true)]
    public class GYAPITradeDeliveryDetail
    {
        [Field(true,IsRequired =true,IsIdentity =true)]
        public int AutoId { get; set; }

        [Field(true, IsRequired = true)]
        public string dCode { get; set; }

        /// <summary>
        /// Warehouse code and name are kept per line as well as on the header, so lines of one
        /// shipment may name different warehouses.
        /// </summary>
        [Field(true)]
        public string warehouse_code { get; set; }
        [Field(true)]
        public string warehouse_name { get; set; }
        [Field(true)]
        public DateTime? deliverytime { get; set; }

        [Field(true,IsRequired =true)]
        public string code { get; set; }
        [Field(true)]
        public string item_id { get; set; }
        [Field(true)]
        public string item_sku_id { get; set; }
        [Field(true)]
        public string item_code { get; set; }
        [Field(true)]
        public string item_name { get; set; }
        [Field(true)]
        public string sku_note { get; set; }
        [Field(true)]
        public string sku_code { get; set; }
        [Field(true)]
        public string sku_name { get; set; }
        /// <summary>
        /// qty, refund and platform_flag are required non-nullable values, so a new row holds 0 in
        /// each until set, while the money fields below are nullable and stay null when absent.
        /// </summary>
        [Field(true,IsRequired =true)]
        public decimal qty { get; set; }
        [Field(true, IsRequired = true)]
        public int refund { get; set; }
        [Field(true, IsRequired = true)]
        public int platform_flag { get; set; }
        [Field(true)]
        public decimal? price { get; set; }
        [Field(true)]
        public decimal? amount { get; set; }
        [Field(true)]
        public decimal? discount_fee { get; set; }
        [Field(true)]
        public decimal? amount_after { get; set; }
        [Field(true)]
        public decimal? post_fee { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        [Field(true)]
        public string order_type { get; set; }
        [Field(true)]
        public string businessman_name { get; set; }
        /// <summary>
        /// 平台单号 
        /// </summary>
        [Field(true,Description ="平台单号")]
        public string platform_code { get; set; }
        /// <summary>
        /// 拍单日期 
        /// </summary>
        [Field(true, Description = "拍单日期")]
        public DateTime? dealtime { get; set; }
    }
}
