/*
 * Holds one coupon template row as plain settable properties with no logic of its own, and the
 * class attribute marks CouponTemplateId as the key for the SqlClient mapping.
 */
using System;

namespace ECApi.Base.SqlEntity
{
    [ComradeSoft.SqlClient.PK("CouponTemplateId", false)]
    public class ErpCouponTemplate
    {
        public string CouponTemplateId { get; set; }

        public DateTime CouponDate { get; set; }

        public string CouponName { get; set; }

        public int CouponType { get; set; }

        /// <summary>
        /// These amounts are nullable, so an unset value stays null rather than becoming zero.
        /// </summary>
        public decimal? UseAmount { get; set; }

        public decimal? Amount { get; set; }

        public decimal? Discount { get; set; }

        public int TimeControl { get; set; }

        /// <summary>
        /// Nothing in this class ties these dates or EffectiveDays to TimeControl, and it does not
        /// check which ones are set.
        /// </summary>
        public DateTime? TakeEffectDate { get; set; }

        public DateTime? ExpirationDate { get; set; }

        public int? EffectiveDays { get; set; }

        public DateTime? UseDate { get; set; }

        public string Remark { get; set; }

        /// <summary>
        /// IsDisable cannot be null, but the disabling user and time can, and the class does not
        /// keep them in step.
        /// </summary>
        public bool IsDisable { get; set; }

        public long? DisableUserId { get; set; }

        public DateTime? DisableTime { get; set; }

        public long BranchId { get; set; }

        /// <summary>
        /// These audit fields are not nullable, so an unset DateTime reads as DateTime.MinValue.
        /// </summary>
        public DateTime CreateTime { get; set; }

        public long CreateUserId { get; set; }

        public string CreateUserName { get; set; }

        public DateTime UpdateTime { get; set; }

        public long UpdateUserId { get; set; }

        public string UpdateUserName { get; set; }

        public int UseRange { get; set; }

        public DateTime? BeginDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string Img { get; set; }

        public int? Quantity { get; set; }

        public bool? IsDpPrice { get; set; }

        public int? CustomerRangeType { get; set; }

        public int? GoodsRangeType { get; set; }
    }
}
