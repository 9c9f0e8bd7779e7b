/*
 * Describes one delivery of an order: completion and print flags, the warehouse, the express
 * carrier and the mail number.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    [Serializable]
    public class oDelivery
    {
        /// <summary>
        /// delivery, scan and weight are Boolean completion flags. printExpress and
        /// printDeliveryList use camelCase, while the other fields use snake_case.
        /// </summary>
        public Boolean delivery { get; set; }

        public String code { get; set; }

        public Boolean printExpress { get; set; }

        public Boolean printDeliveryList { get; set; }

        /// <summary>
        /// 扫描完成|是否扫描完成|是
        /// </summary>		
        public bool scan { get; set; }

        /// <summary>
        /// 计重完成|是否计重完成|是
        /// </summary>		
        public bool weight { get; set; }

        public String warehouse_name { get; set; }

        public String warehouse_code { get; set; }

        public String express_name { get; set; }

        public String express_code { get; set; }

        public String mail_no { get; set; }

    }
}
