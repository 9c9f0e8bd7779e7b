/*
 * Maps the link between a goods item and one size, keyed by the identity column GoodsSizeId named
 * in the PK attribute. Besides the numeric SizeId, it stores the size group and size code as text.
 * It also has an IsEnable switch and the usual creation, update and version columns.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    [PK("GoodsSizeId", true)]
    public class ErpGoodsSize
    {
        [Field(true, IsRequired = true, Description = "货品尺码编号", IsIdentity = true)]
        public Int64 GoodsSizeId { get; set; }

        [Field(true, IsRequired = true, Description = "货品编号")]
        public Int64 GoodsId { get; set; }

        [Field(true, IsRequired = true, Description = "尺码编号")]
        public Int64 SizeId { get; set; }

        /// <summary>
        /// SizeClass and Size are held as text next to the numeric SizeId. This class does not tie
        /// them together, so keeping them matched with SizeId is left to the code that fills the
        /// row.
        /// </summary>
        [Field(true, IsRequired = true, Description = "尺码组")]
        public String SizeClass { get; set; }

        [Field(true, IsRequired = true, Description = "尺码代码")]
        public String Size { get; set; }

        [Field(true, IsRequired = true, Description = "是否启用")]
        public Boolean IsEnable { get; set; }

        [Field(true, IsRequired = true, Description = "创建时间")]
        public DateTime CreateTime { get; set; }

        [Field(true, IsRequired = true, Description = "创建人编号")]
        public Int64 CreateUserId { get; set; }

        [Field(true, IsRequired = true, Description = "创建人")]
        public String CreateUserName { get; set; }

        [Field(true, IsRequired = true, Description = "更新时间")]
        public DateTime UpdateTime { get; set; }

        [Field(true, IsRequired = true, Description = "更新人编号")]
        public Int64 UpdateUserId { get; set; }

        [Field(true, IsRequired = true, Description = "更新人")]
        public String UpdateUserName { get; set; }

        [Field(true, IsRequired = true, Description = "版本")]
        public Byte[] Version { get; set; }
    }
}
