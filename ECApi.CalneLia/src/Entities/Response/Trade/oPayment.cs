/*
 * Holds one payment of an order: the amount, pay code, type name and nullable payment time.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    [Serializable]
    public class oPayment
    {
        /// <summary>
        /// 支付金额|Decimal(20,2)|是
        /// </summary>		
        public decimal payment { get; set; }

        /// <summary>
        /// payCode is camelCase, unlike its neighbours. A payment with no recorded time leaves
        /// paytime null.
        /// </summary>
        public String payCode { get; set; }

        /// <summary>
        /// 支付类型名称|String(10)|否
        /// </summary>		
        public String pay_type_name { get; set; }

        /// <summary>
        /// 支付时间|String(50)|否
        /// </summary>		
        public DateTime? paytime { get; set; }
    }
}
