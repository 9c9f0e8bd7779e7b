/*
 * Describes one unique-code or serial-number entry of a trade Item, with its quantity.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    /// <summary>
    /// Unlike dUnique, it has no warehouse name and no Serializable attribute.
    /// </summary>
    public class Unique
    {
        
        /// <summary>
        /// 唯一码|String(30)|否
        /// </summary>		
        public String unique_code { get; set; }
        /// <summary>
        /// 串号|String(30)|否
        /// </summary>		
        public String imei { get; set; }

        /// <summary>
        /// 数量|Decimal(20,2)|是
        /// </summary>		
        public double qty { get; set; }
    }
}
