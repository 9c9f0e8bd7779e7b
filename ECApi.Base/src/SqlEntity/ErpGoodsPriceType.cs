/*
 * Maps one named price attached to a goods item. GoodsId and PriceId identify the item and the
 * price type, PriceName and UnitPrice carry its label and amount, and audit columns record who
 * created and last updated it. GoodsPriceTypeId is named by the PK attribute and flagged
 * IsIdentity on its field.
 */
using ComradeSoft.SqlClient;
using System;

namespace ECApi.Base.SqlEntity
{
    [PK("GoodsPriceTypeId", true)]
    public class ErpGoodsPriceType
    {
        [Field(true, IsRequired = true, Description = "价格类型编号", IsIdentity = true)]
        public Int64 GoodsPriceTypeId { get; set; }

        [Field(true, IsRequired = true, Description = "货品编号")]
        public Int64 GoodsId { get; set; }

        [Field(true, IsRequired = true, Description = "价格编号")]
        public Int64 PriceId { get; set; }

        [Field(true, IsRequired = true, Description = "价格名称")]
        public String PriceName { get; set; }

        [Field(true, IsRequired = true, Description = "价格")]
        public Decimal UnitPrice { get; set; }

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

        /// <summary>
        /// A byte array rather than a number, declared required like the audit columns; its
        /// Description labels it the row version.
        /// </summary>
        [Field(true, IsRequired = true, Description = "版本")]
        public Byte[] Version { get; set; }
    }
}
