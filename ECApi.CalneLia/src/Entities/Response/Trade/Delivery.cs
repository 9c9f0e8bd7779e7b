/*
 * Data holder for one delivery record in a delivery query reply: dates and flags, totals and fees,
 * receiver, shop, warehouse and express fields, and nested item lines, invoices and a status
 * object. Quantities are doubles while money values are decimals. The nullable dates can stay
 * null, whereas create_date is a plain DateTime and so always holds a value. The nested arrays and
 * the status object are reference types that stay null until assigned, so readers should check
 * them before use.
 */
using System;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    [Serializable]
   public class Delivery
    {
        #region  属性
        /// <summary>
        /// Non-nullable, so if it is never assigned it holds DateTime.MinValue rather than null,
        /// unlike modify_date.
        /// </summary>
        public DateTime create_date
        {
            get;
            set;
        }

        public Nullable<DateTime> modify_date
        {
            get;
            set;
        }

        /// <summary>
        /// A plain bool, so it reads false when never set.
        /// </summary>
        public bool cancle
        {
            get;
            set;
        }

        public string code
        {
            get;
            set;
        }

        /// <summary>
        /// The total quantity is a double, while amount, payment and the fee fields below are
        /// decimal, so arithmetic that mixes them needs an explicit conversion.
        /// </summary>
        public double qty
        {
            get;
            set;
        }

        public decimal amount
        {
            get;
            set;
        }

        public decimal payment
        {
            get;
            set;
        }

        public Nullable<System.DateTime> pay_time
        {
            get;
            set;
        }

        public bool cod
        {
            get;
            set;
        }

        /// <summary>
        /// An int here, whereas DeliveryItem.refund is a double.
        /// </summary>
        public int refund
        {
            get;
            set;
        }

        public Nullable<System.DateTime> invoiceDate
        {
            get;
            set;
        }

        public string bigchar
        {
            get;
            set;
        }

        public string platform_code
        {
            get;
            set;
        }

        public decimal unpaid_amount
        {
            get;
            set;
        }

        public decimal post_fee
        {
            get;
            set;
        }

        public decimal cod_fee
        {
            get;
            set;
        }

        public decimal discount_fee
        {
            get;
            set;
        }

        public decimal post_cost
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable like pay_time and invoiceDate, so an unset plan date reads as null.
        /// </summary>
        public Nullable<System.DateTime> plan_delivery_date
        {
            get;
            set;
        }

        public string buyer_memo
        {
            get;
            set;
        }

        public string seller_memo
        {
            get;
            set;
        }

        public string receiver_name
        {
            get;
            set;
        }

        public string receiver_phone
        {
            get;
            set;
        }

        public string receiver_mobile
        {
            get;
            set;
        }

        public string receiver_zip
        {
            get;
            set;
        }

        public string receiver_address
        {
            get;
            set;
        }

        public string create_name
        {
            get;
            set;
        }

        public string express_no
        {
            get;
            set;
        }

        public string vip_name
        {
            get;
            set;
        }

        public string shop_name
        {
            get;
            set;
        }

        public string area_name
        {
            get;
            set;
        }

        public string warehouse_name
        {
            get;
            set;
        }

        public string express_name
        {
            get;
            set;
        }

        public string express_code
        {
            get;
            set;
        }

        public string tag_name
        {
            get;
            set;
        }

        public string seller_memo_late
        {
            get;
            set;
        }

        public string shelf_no
        {
            get;
            set;
        }

        public string shop_code
        {
            get;
            set;
        }

        public string warehouse_code
        {
            get;
            set;
        }

        public string vip_code
        {
            get;
            set;
        }
       

        /// <summary>
        /// Item lines of the delivery; each DeliveryItem can carry its own unique-code and batch
        /// arrays.
        /// </summary>
        public DeliveryItem[] details
        {
            get;
            set;
        }

        /// <summary>
        /// Invoices attached to the delivery, stored as dInvoice records.
        /// </summary>
        public dInvoice[] invoices
        {
            get;
            set;
        }

        public dStatusInfo delivery_statusInfo
        {
            get;
            set;
        }

        public string vip_real_name
        {
            get;
            set;
        }

        public string vip_id_card
        {
            get;
            set;
        }

        public string package_center_code
        {
            get;
            set;
        }

        public string package_center_name
        {
            get;
            set;
        }
        #endregion

    }
}
