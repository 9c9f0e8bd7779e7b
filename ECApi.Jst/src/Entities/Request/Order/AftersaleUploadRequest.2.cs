using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Order
{
    /// <summary>
    /// Per-refund payload for the after-sale upload. Unlike most items here, this class has no
    /// constructor, so items starts as null and must be assigned before serializing. The three
    /// amounts are non-nullable decimals, so an unset amount goes out as 0 rather than being
    /// omitted.
    /// </summary>
    [Serializable]
    public class AftersaleUploadItem
    {
        /// <summary>
        /// 店铺编号(必须)
        /// </summary>
        public int shop_id { get; set; }

        /// <summary>
        /// 售后单号 退款单号(必须)
        /// </summary>
        public string outer_as_id { get; set; }

        /// <summary>
        /// 原始订单编号(必须)
        /// </summary>
        public string so_id { get; set; }

        /// <summary>
        /// 售后类型(如果不传,默认当成退货退款)  退货退款 退款不退货  换货(枚举值:Exchange,Return,Refund)
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 退货物流公司
        /// </summary>
        public string logistics_company { get; set; }

        /// <summary>
        /// 退货物流单号
        /// </summary>
        public string l_id { get; set; }

        /// <summary>
        /// 店铺售后状态  卖家处理中  买家待退货 买家已退货 卖家已收货 卖家拒绝退货 卖家拒绝换货 卖家放弃退款 退款中 退款成功 卖家超时处理换货换货补发成功 卖家超时处理 退款成功 等待卖家同意(枚举值:TO_BE_APPROVED,TO_BE_SENDING,SENDING,TO_BE_CHECK,SELLER_DISAGREE_GOOD_RETURN,SELLER_DISAGREE_EXCHANGE,SELLER_GIVE_UP_REFUND,SELLER_REFUNDING,SUCCESS,SELLER_EXCHANGE_SUCCESS,SELLER_REFUND_SUCCESS,TO_BE_AGREED)
        /// </summary>
        public string shop_status { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 商品状态
        /// </summary>
        public string good_status { get; set; }

        /// <summary>
        /// 问题描述
        /// </summary>
        public string question_type { get; set; }

        /// <summary>
        /// 商品退款金额
        /// </summary>
        public decimal total_amount { get; set; }

        /// <summary>
        /// 退运费金额
        /// </summary>
        public decimal refund { get; set; }

        /// <summary>
        /// 返还支付宝金额
        /// </summary>
        public decimal payment { get; set; }

        /// <summary>
        /// 售后明细
        /// </summary>
        public List<AftersaleUploadSkuItem> items { get; set; }

    }

    /// <summary>
    /// 售后单明细
    /// </summary>
    public class AftersaleUploadSkuItem
    {
        /// <summary>
        /// 聚水潭原始单号
        /// </summary>
        public string outer_oi_id { get; set; }

        /// <summary>
        /// 商品编码
        /// </summary>
        public string sku_id { get; set; }

        /// <summary>
        /// 退货数量
        /// </summary>
        public int qty { get; set; }

        /// <summary>
        /// 商品金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 售后类型 枚举值:GOOD(商品退货),GOODLOST(商品缺货退款),ISSUE(问题件),FORWARD(退货发货)
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 商品图片
        /// </summary>
        public string pic { get; set; }

        /// <summary>
        /// 属性(TopSdk2)
        /// </summary>
        public string properties_value { get; set; }

    }

   
}
