/*
 * Describes one barcode row that ties a BarCode string to a BranchId and a combination of GoodsId,
 * ColorId, SizeId and SpecId. It is declared for the ComradeSoft.SqlClient mapping with AutoId as
 * the PK and the identity-flagged column. Every property except BarCodeNature and IsSync carries
 * IsRequired.
 */
using System;
using ComradeSoft.SqlClient;
namespace ECApi.Base.SqlEntity
{
    [PK("AutoId", true)]
    public class    ErpBarCode
    {
        [Field(true, IsIdentity = true, IsRequired = true)]
        public long AutoId { get; set; }
        [Field(true, Description = "条形码", IsRequired = true)]
        public String BarCode { get; set; }
        [Field(true, Description = "二级机构ID", IsRequired = true)]
        public long BranchId { get; set; }
        [Field(true, Description = "货品编号", IsRequired = true)]
        public long GoodsId { get; set; }
        [Field(true, Description = "颜色编号", IsRequired = true)]
        public long ColorId { get; set; }
        [Field(true, Description = "尺码编号", IsRequired = true)]
        public long SizeId { get; set; }
        [Field(true, Description = "规格编号", IsRequired = true)]
        public long SpecId { get; set; }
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
        /// The description here reads as timestamp rather than version, but the value is still a
        /// raw byte array, so compare it by contents and not by reference.
        /// </summary>
        [Field(true, Description = "时间戳", IsRequired = true)]
        public byte[] Version { get; set; }
        [Field(true, Description = "条码性质")]
        public string BarCodeNature { get; set; }
        /// <summary>
        /// IsSync has three states (null, false and true), and a test written as IsSync == true
        /// treats null the same as false.
        /// </summary>
        [Field(true, Description = "是否已同步")]
        public Nullable<bool> IsSync { get; set; }

    }
}
