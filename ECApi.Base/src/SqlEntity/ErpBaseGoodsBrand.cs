/*
 * Describes a goods brand keyed by the identity column BrandId, declared through PK and Field
 * attributes for the ComradeSoft.SqlClient mapping. BranchId is a Nullable<long> without
 * IsRequired. The brand also carries a CustomerID string plus optional code, remark, goods-number
 * rule and barcode rule text.
 */
using System;
using ComradeSoft.SqlClient;
namespace ECApi.Base.SqlEntity
{
    [PK("BrandId", true)]
    public class ErpBaseGoodsBrand
    {
        [Field(true, IsIdentity = true, Description = "品牌编号", IsRequired = true)]
        public long BrandId { get; set; }
        [Field(true, Description = "品牌名称", IsRequired = true)]
        public String BrandName { get; set; }
        [Field(true, Description = "是否启用", IsRequired = true)]
        public bool IsEnable { get; set; }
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
        /// <summary>
        /// CustomerID is a string, while the user and branch ids in this class are long values; no
        /// conversion between them happens here.
        /// </summary>
        [Field(true, Description = "店铺编号")]
        public string CustomerID { get; set; }
        [Field(true, Description = "版本", IsRequired = true)]
        public byte[] Version { get; set; }
        [Field(true, Description = "机构编号")]
        public Nullable<long> BranchId { get; set; }
        [Field(true, Description = "品牌代码")]
        public string BrandCode { get; set; }
        /// <summary>
        /// GoodsNoRule and BarCodeRule are stored as free text, and this class neither parses nor
        /// validates them.
        /// </summary>
        [Field(true, Description = "货号生成规则")]
        public string GoodsNoRule { get; set; }
        [Field(true, Description = "品牌备注")]
        public string Remark { get; set; }
        [Field(true, Description = "条码生成规则")]
        public string BarCodeRule { get; set; }
    }
}
