/*
 * Describes a named price type per BranchId, keyed by the identity column PriceId for the
 * ComradeSoft.SqlClient mapping. It has a required display order and required IsRequired and
 * IsEnable flags. GroupName and Discount are optional.
 */
using System;
using ComradeSoft.SqlClient;
namespace ECApi.Base.SqlEntity
{
    [PK("PriceId", true)]
    public class ErpBasePriceType
    {
        [Field(true, IsIdentity = true, Description = "价格类型编号", IsRequired = true)]
        public long PriceId { get; set; }
        [Field(true, Description = "价格名称", IsRequired = true)]
        public String PriceName { get; set; }
        [Field(true, Description = "显示排序", IsRequired = true)]
        public int ViewOrder { get; set; }
        /// <summary>
        /// This IsRequired property is a data column of the price type; it is separate from the
        /// IsRequired named argument on the Field attributes around it.
        /// </summary>
        [Field(true, Description = "是否必填", IsRequired = true)]
        public bool IsRequired { get; set; }
        [Field(true, Description = "是否启用", IsRequired = true)]
        public bool IsEnable { get; set; }
        [Field(true, Description = "机构编号", IsRequired = true)]
        public long BranchId { get; set; }
        [Field(true, Description = "创建时间", IsRequired = true)]
        public DateTime CreateTime { get; set; }
        [Field(true, Description = "创建人编号", IsRequired = true)]
        public long CreateUserId { get; set; }
        [Field(true, Description = "创建人", IsRequired = true)]
        public String CreateUserName { get; set; }
        [Field(true, Description = "更新时间", IsRequired = true)]
        public DateTime UpdateTime { get; set; }
        [Field(true, Description = "更新人编号", IsRequired = true)]
        public long UpdateUserId { get; set; }
        [Field(true, Description = "更新人", IsRequired = true)]
        public String UpdateUserName { get; set; }
        [Field(true, Description = "版本", IsRequired = true)]
        public byte[] Version { get; set; }
        [Field(true, Description = "权限组别")]
        public string GroupName { get; set; }
        /// <summary>
        /// Discount is a Nullable&lt;decimal&gt;, so null, meaning no value is set, differs from 0.
        /// This class does not fix whether the ratio is a fraction or a percentage.
        /// </summary>
        [Field(true, Description = "折扣比例")]
        public Nullable<decimal> Discount { get; set; }
    }
}
