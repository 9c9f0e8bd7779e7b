/*
 * Data holder for one invoice on a delivery: address and phone, type name, title and content, a
 * decimal amount, the invoice number, and the taxpayer number and bank details. Delivery.invoices
 * holds an array of these.
 */
using System;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    [Serializable]
   public class dInvoice
    {
        #region  属性
        public string address
        {
            get;
            set;
        }

        public string phone
        {
            get;
            set;
        }

        public string invoice_type_name
        {
            get;
            set;
        }

        public string invoice_title
        {
            get;
            set;
        }

        public string invoice_content
        {
            get;
            set;
        }

        /// <summary>
        /// A decimal, matching the money fields of Delivery and DeliveryItem.
        /// </summary>
        public decimal invoice_amount
        {
            get;
            set;
        }

        public string invoice_no
        {
            get;
            set;
        }

        public string tex_payer_number
        {
            get;
            set;
        }

        public string bank_name
        {
            get;
            set;
        }

        public string bank_account
        {
            get;
            set;
        }
        #endregion
    }
}
