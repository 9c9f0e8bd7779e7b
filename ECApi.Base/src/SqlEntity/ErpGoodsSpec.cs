/*
 * Maps the link between a goods item and one specification, keyed by the identity column
 * GoodsSpecId named in the PK attribute. It stores the spec name as text, plus an IsEnable switch
 * and the usual audit and version columns. Its shape matches the size link class, with SpecId and
 * SpecName in place of the size fields.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    [PK("GoodsSpecId", true)]
    public class ErpGoodsSpec
    {
        [Field(true, IsRequired = true, Description = "货品规格编号", IsIdentity = true)]
        public Int64 GoodsSpecId { get; set; }

        [Field(true, IsRequired = true, Description = "货品编号")]
        public Int64 GoodsId { get; set; }

        [Field(true, IsRequired = true, Description = "规格编号")]
        public Int64 SpecId { get; set; }

        [Field(true, IsRequired = true, Description = "规格名称")]
        public String SpecName { get; set; }

        /// <summary>
        /// A required, non-nullable Boolean, so each row states whether the spec is enabled; a new
        /// object starts at false until this is set.
        /// </summary>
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
