/*
 * Describes one coupon tied to a CouponTemplateId, a CustomerId and a VipNo, with validity dates,
 * flag and cancel states, and trade, retail and bill ids. PK names the string CouponsId with
 * false, where the other classes pass true. Most properties carry no Field attribute, and the last
 * eight carry Field(false).
 */
using System;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    [PK("CouponsId", false)]
    public class ErpCoupons
    {
        public String CouponsId { get; set; }

        public string CouponTemplateId { get; set; }

        public string CustomerId { get; set; }

        public string VipNo { get; set; }

        public DateTime TakeEffectDate { get; set; }

        public DateTime ExpirationDate { get; set; }

        public DateTime SendTime { get; set; }

        public bool IsFlag { get; set; }

        /// <summary>
        /// FlagTime and CancelTime are non-nullable, so an unset value reads DateTime.MinValue
        /// rather than null; test IsFlag or IsCancel instead of the time.
        /// </summary>
        public DateTime FlagTime { get; set; }

        public bool IsCancel { get; set; }

        public DateTime CancelTime { get; set; }

        public string Remark { get; set; }

        public string TradeId { get; set; }

        public string RetailId { get; set; }

        public string BillId { get; set; }

        public string SendUserNo { get; set; }

        public string sBillType { get; set; }

        public string sBillId { get; set; }

        [Field(false)] public string CouponName { get; set; }

        [Field(false)] public int CouponType { get; set; }

        [Field(false)] public decimal UseAmount { get; set; }

        [Field(false)] public decimal Amount { get; set; }

        [Field(false)] public decimal Discount { get; set; }

        [Field(false)] public int TimeControl { get; set; }

        [Field(false)] public int? CustomerRangeType { get; set; }

        [Field(false)] public int? GoodsRangeType { get; set; }
    }
}
