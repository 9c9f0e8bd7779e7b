/*
 * Records the processing state of a shipment. It holds flags for scan, weighing, printing and
 * cancellation, most of them paired with an operator name and a nullable time for that step, plus
 * numeric delivery, WMS and weight values.
 */
using System;
using System.Xml.XPath;
using System.Xml.Schema;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    [Serializable]
    public class dStatusInfo
    {
        public Boolean scan { get; set; }

        public Boolean weight { get; set; }

        /// <summary>
        /// delivery is an int, unlike the Boolean flags around it, and its values are not defined
        /// here.
        /// </summary>
        public int delivery { get; set; }

        public Boolean cancel { get; set; }

        public Boolean print_express { get; set; }

        /// <summary>
        /// 快递单打印人|User ID|是
        /// </summary>		
        public String express_print_name { get; set; }

        /// <summary>
        /// 快递单打印时间|Date ID|否
        /// </summary>		
        public DateTime? express_print_date { get; set; }

        public Boolean print_delivery { get; set; }

        /// <summary>
        /// 配货单打印人|User ID|否
        /// </summary>		
        public String delivery_print_name { get; set; }

        /// <summary>
        /// 配货单打印时间|Date ID|否
        /// </summary>		
        public DateTime? delivery_print_date { get; set; }

        /// <summary>
        /// scan_name and scan_date go with the scan flag, and the other name and date pairs follow
        /// the same pattern; because the dates are nullable, a step that has not happened can leave
        /// them null.
        /// </summary>
        public String scan_name { get; set; }

        public DateTime? scan_date { get; set; }

        public String weight_name { get; set; }

        public DateTime? weight_date { get; set; }

        public double wms { get; set; }

        public double wms_order { get; set; }

        public String delivery_name { get; set; }

        public DateTime? delivery_date { get; set; }

        public String cancel_name { get; set; }

        public DateTime? cancel_date { get; set; }

        /// <summary>
        /// weight_qty and standard_weight are doubles, and no unit is stated in this code.
        /// </summary>
        public double weight_qty { get; set; }

        public int thermal_print { get; set; }

        public String thermal_print_status { get; set; }

        public double standard_weight { get; set; }
    }
}
