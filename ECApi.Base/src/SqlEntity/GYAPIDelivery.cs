/*
 * Row type for one shipment bill downloaded from a platform, keyed by its own code, dcode. It
 * carries header dates and flags, quantity and money fields, receiver and member data, store,
 * warehouse and courier codes, and tag and memo text. IsStock and IsReceivable are nullable flags
 * for whether stock and receivables have been loaded, with BillReceivableId naming the receivable
 * bill and PlatformType a free string for the source. Line items sit in Details as
 * GYAPITradeDeliveryDetail rows, each of which also has a dCode field. Money and date fields are
 * nullable, so an absent value stays null rather than zero.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// dcode is the key and carries no identity flag, so the shipment code is stored as given and
    /// must be unique across rows. Only dcode, cancle, qty, cod and platform_code are marked
    /// required. cancle and cod are plain bools and qty a plain decimal, so a new instance holds
    /// false, false and 0 until set. refund, by contrast, is a nullable int that stays null when
    /// unset.
    /// </summary>
    [ComradeSoft.SqlClient.PK("dcode")]
    public class GYAPIDelivery
    {
        /// <summary>
        /// 出货单号
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "出货单号", IsRequired = true)]
        public string dcode { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "创建时间")]
        public DateTime? create_date { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "修改时间")]
        public DateTime? modify_date { get; set; }

        /// <summary>
        /// 是否取消0表示未取消,大于0取消
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "是否取消", IsRequired = true)]
        public bool cancle { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "商品数量", IsRequired = true)]
        public decimal qty { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "订单金额")]
        public decimal? amount { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "订单金额")]
        public decimal? payment { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "支付时间")]
        public DateTime? pay_time { get; set; }

        /// <summary>
        /// 是否货到付款
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "是否货到付款", IsRequired = true)]
        public bool cod { get; set; }

        /// <summary>
        /// 0表示非退款,大于0退款
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "是否退款")]
        public int? refund { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "支付时间")]
        public DateTime? invoiceDate { get; set; }

        /// <summary>
        /// 大头笔
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "大头笔")]
        public string bigchar { get; set; }


        /// <summary>
        /// 平台单号
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "平台单号", IsRequired = true)]
        public string platform_code { get; set; }

        /// <summary>
        /// 物流费用
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "物流费用")]
        public decimal? unpaid_amount { get; set; }

        /// <summary>
        /// 物流费用
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "物流费用")]
        public decimal? post_fee { get; set; }

        /// <summary>
        /// 货到付款服务费
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "货到付款服务费")]
        public decimal? cod_fee { get; set; }

        /// <summary>
        /// 让利金额
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "让利金额")]
        public decimal? discount_fee { get; set; }

        /// <summary>
        /// 物流成本
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "物流成本")]
        public decimal? post_cost { get; set; }

        /// <summary>
        /// 预计发货时间
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "预计发货时间")]
        public DateTime? plan_delivery_date { get; set; }

        /// <summary>
        /// 买家留言
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "买家留言")]
        public string buyer_memo { get; set; }

        /// <summary>
        /// 卖家备注
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "卖家备注")]
        public string seller_memo { get; set; }

        /// <summary>
        /// 收件人姓名
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "收件人姓名")]
        public string receiver_name { get; set; }

        /// <summary>
        /// 收件人手机
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "收件人手机")]
        public string receiver_phone { get; set; }

        /// <summary>
        /// 收件人电话
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "收件人电话")]
        public string receiver_mobile { get; set; }

        /// <summary>
        /// 收货邮编
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "收货邮编")]
        public string receiver_zip { get; set; }

        /// <summary>
        /// 收件详细地址
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "收件详细地址")]
        public string receiver_address { get; set; }

        /// <summary>
        /// 制单人
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "制单人")]
        public string create_name { get; set; }

        /// <summary>
        /// area_name is the only column in this type mapped by a bare Field(true) with no
        /// Description, so nothing here fixes its content; like the fields around it, it is an
        /// optional string that may be null. The fields below come in code and name pairs for
        /// member, store, warehouse, courier and package center, all optional.
        /// </summary>
        [ComradeSoft.SqlClient.Field(true)]
        public string area_name { get; set; }

        /// <summary>
        /// 快递单号
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "快递单号")]
        public string express_no { get; set; }

        /// <summary>
        /// 会员代码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "会员代码")]
        public string vip_code { get; set; }

        /// <summary>
        /// 会员名称
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "会员名称")]
        public string vip_name { get; set; }

        /// <summary>
        /// 店铺编号
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "店铺编号")]
        public string shop_code { get; set; }

        /// <summary>
        /// 店铺名称
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "店铺名称")]
        public string shop_name { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "仓库编号")]
        public string warehouse_code { get; set; }

        /// <summary>
        /// 仓库名称
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "仓库名称")]
        public string warehouse_name { get; set; }
 
        /// <summary>
        /// 物流公司代码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "物流公司代码")]
        public string express_code { get; set; }

        /// <summary>
        /// 物流公司名称
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "物流公司名称")]
        public string express_name { get; set; }

        /// <summary>
        /// 订单标记名称，多个标签用逗号隔开
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "订单标记名称")]
        public string tag_name { get; set; }

        /// <summary>
        /// 卖家二次备注
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "卖家二次备注")]
        public string seller_memo_late { get; set; }

        /// <summary>
        /// 库位代码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "库位代码")]
        public string shelf_no { get; set; }

        /// <summary>
        /// 真实姓名
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "真实姓名")]
        public string vip_real_name { get; set; }

        /// <summary>
        /// 身份证号码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "身份证号码")]
        public string vip_id_card { get; set; }

        /// <summary>
        /// 集包地代码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "集包地代码")]
        public string package_center_code { get; set; }

        /// <summary>
        /// 集包地名称
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "集包地名称")]
        public string package_center_name { get; set; }

        /// <summary>
        /// 应收单号
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "应收单据")]
        public string BillReceivableId { get; set; }

        /// <summary>
        /// 加载库存
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "加载库存")]
        public Boolean? IsStock { get; set; }
        /// <summary>
        /// 加载应收
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "加载应收")]
        public Boolean? IsReceivable { get; set; }
        /// <summary>
        /// 平台类型
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "平台类型")]
        public string PlatformType { get; set; }


        /// <summary>
        /// 出货详情
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "出货详情")]
        public List<GYAPITradeDeliveryDetail> Details { get; set; }
    }
}
