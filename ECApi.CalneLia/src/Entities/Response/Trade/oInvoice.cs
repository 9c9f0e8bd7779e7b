/*
 * Holds one invoice attached to an order: its type name, title, content and amount.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    /// <summary>
    /// invoice_amount is a non-nullable decimal, so it reads as zero when it is never set, while
    /// the string fields stay null.
    /// </summary>
    [Serializable]
    public class oInvoice
    {
        /// <summary>
        /// 发票类型名称|String(20)|否
        /// </summary>		
        public String invoice_type_name { get; set; }

        /// <summary>
        /// 发票抬头|String(200)|否
        /// </summary>		
        public String invoice_title { get; set; }

        /// <summary>
        /// 发表内容|String(200)|否
        /// </summary>		
        public String invoice_content { get; set; }

        /// <summary>
        /// 发票金额|Decimal(20,2)|是
        /// </summary>		
        public decimal invoice_amount { get; set; }

    }
}
