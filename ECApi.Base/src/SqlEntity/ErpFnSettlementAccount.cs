/*
 * Maps a settlement account keyed by the string AccountId named in the PK attribute. It gathers
 * account identity and contact data, Credit and IousQuota limits, pricing and discount policy,
 * address parts, and grouping and ownership links. It also keeps the same audit columns and
 * byte-array Version as ErpFnReceivableAdjust. Several concepts are stored twice, once as an id
 * and once as display text, and each pair shares one Description.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    [PK("AccountId")]
    public class ErpFnSettlementAccount
    {


        [Field(true, Description = "户口编码", IsRequired = true)]
        public string AccountId { get; set; }
        [Field(true, Description = "户口编号", IsRequired = true)]
        public string AccountCode { get; set; }
        [Field(true, Description = "户口名称", IsRequired = true)]
        public string AccountName { get; set; }
        /// <summary>
        /// Tel and GroupId are the only Fields in this class without a Description.
        /// </summary>
        [Field(true)]
        public string Tel { get; set; }
        [Field(true, Description = "联系人")]
        public string Contact { get; set; }
        /// <summary>
        /// Credit is required and non-nullable, while IousQuota further down is an optional
        /// decimal.
        /// </summary>
        [Field(true, Description = "信用额度", IsRequired = true)]
        public decimal Credit { get; set; }
        /// <summary>
        /// ShutOut is a required bool, so a new object starts as false, meaning not closed.
        /// </summary>
        [Field(true, Description = "是否关闭", IsRequired = true)]
        public bool ShutOut { get; set; }
        [Field(true, Description = "开票税率")]
        public decimal? TaxRate { get; set; }
        [Field(true, Description = "户口属性", IsRequired = true)]
        public string AccountType { get; set; }
        /// <summary>
        /// DpPriceType is required and held as a string, not a number.
        /// </summary>
        [Field(true, Description = "结算基准价", IsRequired = true)]
        public string DpPriceType { get; set; }
        /// <summary>
        /// AccountDiscountId and AccountDiscountName share one Description, but only the id is
        /// required.
        /// </summary>
        [Field(true, Description = "折扣政策", IsRequired = true)]
        public string AccountDiscountId { get; set; }
        [Field(true, Description = "折扣政策")]
        public string AccountDiscountName { get; set; }
        /// <summary>
        /// Each location level (state, city, district, region) is kept as a nullable long id plus a
        /// text name with the same Description, and nothing in this class keeps the two in step.
        /// </summary>
        [Field(true, Description = "省")]
        public long? StateId { get; set; }
        [Field(true, Description = "省")]
        public string State { get; set; }
        [Field(true, Description = "市")]
        public long? CityId { get; set; }
        [Field(true, Description = "市")]
        public string City { get; set; }
        [Field(true, Description = "区县")]
        public long? DistrictId { get; set; }
        [Field(true, Description = "区县")]
        public string District { get; set; }
        [Field(true, Description = "区域")]
        public long? RegionId { get; set; }
        [Field(true, Description = "区域")]
        public string Region { get; set; }
        [Field(true, Description = "权限分类", IsRequired = true)]
        public long RoleCategoryId { get; set; }
        [Field(true, Description = "所属机构", IsRequired = true)]
        public long BranchId { get; set; }
        [Field(true, Description = "创建时间", IsRequired = true)]
        public DateTime CreateTime { get; set; }
        [Field(true, Description = "创建人编号", IsRequired = true)]
        public long CreateUserId { get; set; }
        [Field(true, Description = "创建人", IsRequired = true)]
        public string CreateUserName { get; set; }
        [Field(true, Description = "更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }
        [Field(true, Description = "更新人编号", IsRequired = true)]
        public long UpdateUserId { get; set; }
        [Field(true, Description = "更新人", IsRequired = true)]
        public string UpdateUserName { get; set; }
        /// <summary>
        /// Version is a required byte array, as it is in ErpFnReceivableAdjust.
        /// </summary>
        [Field(true, Description = "版本", IsRequired = true)]
        public byte[] Version { get; set; }
        [Field(true, Description = "户口等级")]
        public int? Grade { get; set; }
        [Field(true, Description = "订金")]
        public decimal? OrderAmount { get; set; }
        /// <summary>
        /// CorrespondBranchId is optional, unlike the required BranchId above.
        /// </summary>
        [Field(true, Description = "对应机构")]
        public long? CorrespondBranchId { get; set; }
        [Field(true)]
        public long? GroupId { get; set; }
        [Field(true, Description = "户口组别")]
        public string GroupName { get; set; }
        [Field(true, Description = "地址")]
        public string Address { get; set; }
        [Field(true, Description = "调拨组")]
        public string AllocationGroup { get; set; }
        [Field(true, Description = "账户简称")]
        public string AccountAbbrev { get; set; }
        [Field(true, Description = "白条额度")]
        public decimal? IousQuota { get; set; }
        [Field(true, Description = "标识码")]
        public string IdentificationCode { get; set; }
        [Field(true, Description = "调价组")]
        public string AdjustmentPriceGroup { get; set; }
        /// <summary>
        /// CompanyId is a string, unlike the long BranchId and CorrespondBranchId.
        /// </summary>
        [Field(true, Description = "公司Id")]
        public string CompanyId { get; set; }
        /// <summary>
        /// IsIousQuota and EWLOrderPaymentRatio are nullable, so null stays distinct from false or
        /// 0.
        /// </summary>
        [Field(true, Description = "是否判断白条额度")]
        public bool? IsIousQuota { get; set; }
        [Field(true, Description = "超出白条额度订单回款比例")]
        public decimal? EWLOrderPaymentRatio { get; set; }
    }
}
