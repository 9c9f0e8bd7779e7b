/*
 * Describes one unique-code or serial-number entry on a purchase, purchase-return or transfer
 * detail line, with its quantity and warehouse name.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    /// <summary>
    /// It has the same fields as Unique plus warwhouse_name. That property name is used as it
    /// stands, and renaming it changes the name that name-based mapping matches.
    /// </summary>
    [Serializable]
    public class dUnique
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

        /// <summary>
        /// 仓库名称|String(20)|否
        /// </summary>		
        public String warwhouse_name { get; set; }
    }
}
