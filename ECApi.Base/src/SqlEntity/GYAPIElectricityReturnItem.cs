/*
 * Row type for one line of a return bill; GYAPIElectricityReturn holds these rows in its Details
 * list and shares the code field with them. It records the quantity pending and actually received,
 * unit price, amount, discount and amount after discount, plus item and sku identifiers and a
 * note.
 */
namespace ECApi.Base.SqlEntity
{
    [ComradeSoft.SqlClient.PK("id",true)]
    public class GYAPIElectricityReturnItem
    {
        /// <summary>
        /// id is a long identity key, so the database assigns line ids and many lines can share one
        /// code.
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, IsRequired = true,IsIdentity =true, Description = "行Id")]
        public long id { get; set; }

        /// <summary>
        /// 退货单号
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "退货单号", IsRequired = true)]
        public string code { get; set; }

        /// <summary>
        /// 待入库数
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "待入库数", IsRequired = true)]
        public decimal qty { get; set; }

        /// <summary>
        /// price, amount, discount_fee, amount_after, qty and real_in are required non-nullable
        /// decimals, so a new line holds 0 in each until set; no arithmetic link between them is
        /// kept here.
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "实际单价", IsRequired = true)]
        public decimal price { get; set; }

        /// <summary>
        /// 实际金额
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "实际金额", IsRequired = true)]
        public decimal amount { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "规格代码")]
        public string sku_code { get; set; }

        /// <summary>
        /// 规格id
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "规格id")]
        public string item_sku_id { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "规格备注")]
        public string sku_note { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "商品名称")]
        public string item_name { get; set; }

        /// <summary>
        /// 让利金额
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "让利金额", IsRequired = true)]
        public decimal discount_fee { get; set; }

        /// <summary>
        /// 让利后金额
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "让利后金额", IsRequired = true)]
        public decimal amount_after { get; set; }

        /// <summary>
        /// The item and sku identifiers are all optional strings and may be null.
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "商品代码")]
        public string item_code { get; set; }

        [ComradeSoft.SqlClient.Field(true, Description = "商品 ID")]
        public string item_id { get; set; }

        /// <summary>
        /// 实际入库数
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "实际入库数", IsRequired = true)]
        public decimal real_in { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "备注")]
        public string note { get; set; }

    }
}
