/*
 * Data contracts for uploading coupon templates in two parallel forms, paper and pickup. Each
 * request carries a fixed ident and name from CommonAttribute, a timestamp, and a datas bundle of
 * row lists: template main rows, customer rows, goods rows, issued coupon rows and goods-use rows.
 * The paper bundle adds city rows. Child rows point back to a template through their
 * CouponTempletId string, and since _template is a list, rows for several templates can travel in
 * one upload. Both responses inherit TalneViaResponse and add only a description under
 * ItemsPackage.
 */
using System;
using System.Collections.Generic;
using ECApi.TalneVia.Utilities;

namespace ECApi.TalneVia.Entities.PDIS
{
    /// <summary>
    /// Ties a paper template to a city area. AutoId is Int32 here, while the other row types use
    /// Int64. CityAreaId is nullable, so a row can carry only CityName.
    /// </summary>
    public class UploadPaperCouponTemplate_City
    {
        public Int32 AutoId { get; set; }
        public String CouponTempletId { get; set; }
        public Int64? CityAreaId { get; set; }
        public String CityName { get; set; }
    }

    /// <summary>
    /// Goods-use row for paper templates, pairing a GoodsId string with a Quantity. It matches
    /// UploadPickupCouponTemplate_GoodsUse field for field, but the two are separate types so each
    /// bundle keeps its own list type.
    /// </summary>
    public class UploadPaperCouponTemplate_GoodsUse
    {
        public Int64 AutoId { get; set; }
        public String CouponTempletId { get; set; }
        public String GoodsId { get; set; }
        public Int32 Quantity { get; set; }
    }
    public class UploadPickupCouponTemplate_GoodsUse
    {
        public Int64 AutoId { get; set; }
        public String CouponTempletId { get; set; }
        public String GoodsId { get; set; }
        public Int32 Quantity { get; set; }
    }
    /// <summary>
    /// Pickup bundle sent as datas. It has the same lists as UploadPaperCouponTemplateItem except
    /// _city. None of the lists has an initializer, so an unset list is null rather than empty.
    /// </summary>
    public class UploadPickupCouponTemplateItem
    {
        public List<UploadPickupCouponTemplate_Main> _template { get; set; }

        public List<UploadPickupCouponTemplate_Customer> _customer { get; set; }

        public List<UploadPickupCouponTemplate_Goods> _goods { get; set; }

        public List<UploadPickupCouponTemplate_Coupon> _coupons { get; set; }

        public List<UploadPickupCouponTemplate_GoodsUse> _goods_use { get; set; }
    }

    /// <summary>
    /// ident and name have only getters returning CommonAttribute values, so callers set just
    /// timestamp and datas.
    /// </summary>
    public class UploadPickupCouponTemplateRequest
    {
        public String ident
        {
            get { return CommonAttribute.PDIS_Ident; }
        }

        public String name
        {
            get { return CommonAttribute.PDIS_Name; }
        }

        public Int64 timestamp { get; set; }

        public UploadPickupCouponTemplateItem datas { get; set; }
    }

    public class UploadPickupCouponTemplateResponse : TalneViaResponse
    {
        public UploadPickupCouponTemplateResponseItem ItemsPackage { get; set; }
    }

    public class UploadPickupCouponTemplateResponseItem
    {
        public String description { get; set; }
    }
    /// <summary>
    /// An issued pickup coupon, tied to its template by CouponTempletId. It has every field of the
    /// paper coupon except Password, and adds PickupUnit, PickupDepartment, WorkUnitID1,
    /// WorkUnitID2 and WxCardState.
    /// </summary>
    public class UploadPickupCouponTemplate_Coupon
    {
        public String CouponId { get; set; }
        public String CouponTempletId { get; set; }
        public DateTime? SendTime { get; set; }
        public DateTime? TakeEffectDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public String CustomerId { get; set; }
        public String VipNo { get; set; }
        public String BillType { get; set; }
        public String BillDesc { get; set; }
        public String BillId { get; set; }
        /// <summary>
        /// IsFlag and IsDisable are non-nullable and default to false, while their FlagTime and
        /// DisableTime partners are nullable. DisableUserId reads 0 when unset.
        /// </summary>
        public Boolean IsFlag { get; set; }
        public DateTime? FlagTime { get; set; }
        public Boolean IsDisable { get; set; }
        public Int64 DisableUserId { get; set; }
        public DateTime? DisableTime { get; set; }
        public String Remark { get; set; }
        public String CouponNo { get; set; }
        public String PickupUnit { get; set; }
        public String PickupDepartment { get; set; }
        /// <summary>
        /// Int64 with no null form, so an unset work unit reads as 0 rather than missing.
        /// </summary>
        public Int64 WorkUnitID1 { get; set; }
        public Int64 WorkUnitID2 { get; set; }
        public String PickupCustomerId { get; set; }
        public String ReceiverName { get; set; }
        public String ReceiverPhone { get; set; }
        public String ReceiverState { get; set; }
        public String ReceiverCity { get; set; }
        public String ReceiverDistrict { get; set; }
        public String ReceiverStreet { get; set; }
        public String Address { get; set; }
        public String WxCardState { get; set; }
    }
    /// <summary>
    /// One customer per row, keyed by CouponTempletId. Several rows with the same template id list
    /// several customers for it.
    /// </summary>
    public class UploadPickupCouponTemplate_Customer
    {
        public Int64 AutoId { get; set; }
        public String CouponTempletId { get; set; }
        public String CustomerId { get; set; }
    }

    /// <summary>
    /// Goods row for a pickup template. ItemCode, ItemName, Value and ValueText are all strings, so
    /// any numeric meaning of Value depends on how the sender formats it.
    /// </summary>
    public class UploadPickupCouponTemplate_Goods
    {
        public Int64 AutoId { get; set; }
        public String CouponTempletId { get; set; }
        public String ItemCode { get; set; }
        public String ItemName { get; set; }
        public String Value { get; set; }
        public String ValueText { get; set; }
    }
    /// <summary>
    /// Header row of a pickup template. Amount, DpDiscount, LimitQuantity and SendtQuantity are
    /// strings, while CouponType, UseType, TimeType, CustomerRangeType and GoodsRangeType are plain
    /// int codes.
    /// </summary>
    public class UploadPickupCouponTemplate_Main
    {
        public String CouponTempletId { get; set; }
        public String CouponName { get; set; }
        /// <summary>
        /// Int64 here, whereas the goods-use rows keep GoodsId as a string.
        /// </summary>
        public Int64 GoodsId { get; set; }
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        public Int32 CouponType { get; set; }
        public String Amount { get; set; }
        public Boolean IsDpPrice { get; set; }
        public String DpDiscount { get; set; }
        public Int32 UseType { get; set; }
        /// <summary>
        /// TimeType sits beside both the fixed TakeEffectDate and ExpirationDate and an
        /// EffectiveDays count. Nothing in this class links them, so all of them travel as set.
        /// </summary>
        public Int32 TimeType { get; set; }
        public DateTime? TakeEffectDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public Int32 EffectiveDays { get; set; }
        public DateTime? UseDate { get; set; }
        public String Img { get; set; }
        public String LimitQuantity { get; set; }
        public String SendtQuantity { get; set; }
        public Int32 CustomerRangeType { get; set; }
        public Int32 GoodsRangeType { get; set; }
        public String Remark { get; set; }
        public Int64 BranchId { get; set; }
        public Int64 WorkflowId { get; set; }
        public String CodingCode { get; set; }
        public String CodingCodeText { get; set; }
        public Boolean IsDisable { get; set; }
        public Int64 DisableUserId { get; set; }
        public DateTime? DisableTime { get; set; }
        public DateTime? CreateTime { get; set; }
        public Int64 CreateUserId { get; set; }
        public String CreateUserName { get; set; }
        public DateTime? UpdateTime { get; set; }
        public Int64 UpdateUserId { get; set; }
        public String UpdateUserName { get; set; }
        public String Version { get; set; }
        public String PickupUnit { get; set; }
        public String PickupDepartment { get; set; }
        public Int64 WorkUnitID1 { get; set; }
        public Int64 WorkUnitID2 { get; set; }
        public String SaleSceneId { get; set; }
        public String CardCouponNo { get; set; }
    }
    
    /// <summary>
    /// Issued paper coupon row. Compared with the pickup coupon, it lacks PickupUnit,
    /// PickupDepartment, WorkUnitID1, WorkUnitID2 and WxCardState, and it adds a Password string.
    /// </summary>
    public class UploadPaperCouponTemplate_Coupon
    {
        public String CouponId { get; set; }
        public String CouponTempletId { get; set; }
        public DateTime? SendTime { get; set; }
        public DateTime? TakeEffectDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public String CustomerId { get; set; }
        public String VipNo { get; set; }
        public String BillType { get; set; }
        public String BillDesc { get; set; }
        public String BillId { get; set; }
        public Boolean IsFlag { get; set; }
        public DateTime? FlagTime { get; set; }
        public Boolean IsDisable { get; set; }
        public Int64 DisableUserId { get; set; }
        public DateTime? DisableTime { get; set; }
        public String Remark { get; set; }
        public String CouponNo { get; set; }
        public String PickupCustomerId { get; set; }
        public String ReceiverName { get; set; }
        public String ReceiverPhone { get; set; }
        public String ReceiverState { get; set; }
        public String ReceiverCity { get; set; }
        public String ReceiverDistrict { get; set; }
        public String ReceiverStreet { get; set; }
        public String Address { get; set; }
        public String Password { get; set; }
    }
    public class UploadPaperCouponTemplate_Goods
    {
        public Int64 AutoId { get; set; }
        public String CouponTempletId { get; set; }
        public String ItemCode { get; set; }
        public String ItemName { get; set; }
        public String Value { get; set; }
        public String ValueText { get; set; }
    }

    public class UploadPaperCouponTemplate_Customer
    {
        public Int64 AutoId { get; set; }
        public String CouponTempletId { get; set; }
        public String CustomerId { get; set; }
    }

    /// <summary>
    /// Header row of a paper template. Compared with the pickup main row, it adds the subscribe and
    /// pickup date windows, ManualNo and TimeGroupName. It drops PickupUnit, PickupDepartment,
    /// WorkUnitID1, WorkUnitID2 and CardCouponNo.
    /// </summary>
    public class UploadPaperCouponTemplate_Main
    {
        public String CouponTempletId { get; set; }
        public String CouponName { get; set; }
        public Int64 GoodsId { get; set; }
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Nullable, so either bound of the subscribe window, and of the pickup window below, can
        /// be left open.
        /// </summary>
        public DateTime? SubscribeBeginDate { get; set; }
        public DateTime? SubscribeEndDate { get; set; }
        public DateTime? PickupBeginDate { get; set; }
        public DateTime? PickupEndDate { get; set; }
        public Int32 CouponType { get; set; }
        public String Amount { get; set; }
        public Boolean IsDpPrice { get; set; }
        public String DpDiscount { get; set; }
        public Int32 UseType { get; set; }
        public Int32 TimeType { get; set; }
        public DateTime? TakeEffectDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public Int32 EffectiveDays { get; set; }
        public DateTime? UseDate { get; set; }
        public String Img { get; set; }
        public String LimitQuantity { get; set; }
        public String SendtQuantity { get; set; }
        public Int32 CustomerRangeType { get; set; }
        public Int32 GoodsRangeType { get; set; }
        public String Remark { get; set; }
        public Int64 BranchId { get; set; }
        public Int64 WorkflowId { get; set; }
        public String CodingCode { get; set; }
        public String CodingCodeText { get; set; }
        public Boolean IsDisable { get; set; }
        public Int64 DisableUserId { get; set; }
        public DateTime? DisableTime { get; set; }
        public String SaleSceneId { get; set; }
        public String ManualNo { get; set; }
        public DateTime? CreateTime { get; set; }
        public Int64 CreateUserId { get; set; }
        public String CreateUserName { get; set; }
        public DateTime? UpdateTime { get; set; }
        public Int64 UpdateUserId { get; set; }
        public String UpdateUserName { get; set; }
        public String Version { get; set; }
        public String TimeGroupName { get; set; }
    }

    public class UploadPaperCouponTemplateRequest
    {
        public String ident
        {
            get { return CommonAttribute.PDIS_Ident; }
        }

        public String name
        {
            get { return CommonAttribute.PDIS_Name; }
        }

        public Int64 timestamp { get; set; }

        public UploadPaperCouponTemplateItem datas { get; set; }
    }
    /// <summary>
    /// Paper bundle sent as datas. Its _city list of UploadPaperCouponTemplate_City rows is the one
    /// list the pickup bundle lacks.
    /// </summary>
    public class UploadPaperCouponTemplateItem
    {
        public List<UploadPaperCouponTemplate_Main> _template { get; set; }

        public List<UploadPaperCouponTemplate_Customer> _customer { get; set; }

        public List<UploadPaperCouponTemplate_Goods> _goods { get; set; }

        public List<UploadPaperCouponTemplate_Coupon> _coupons { get; set; }

        public List<UploadPaperCouponTemplate_City> _city { get; set; }

        public List<UploadPaperCouponTemplate_GoodsUse> _goods_use { get; set; }
    }

    /// <summary>
    /// Returns only a description under ItemsPackage; status and error details come from the
    /// inherited TalneViaResponse fields.
    /// </summary>
    public class UploadPaperCouponTemplateResponse : TalneViaResponse
    {
        public UploadPaperCouponTemplateResponseItem ItemsPackage { get; set; }
    }

    public class UploadPaperCouponTemplateResponseItem
    {
        public String description { get; set; }
    }
}
