/*
 * Data holder for one item line of a delivery: price, amounts, quantities, item and SKU codes and
 * names, fees and flags, plus nested unique-code and batch records. Money values are decimals, qty
 * and refund are doubles, and platform_flag and is_gift are ints.
 */
using System;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    [Serializable]
   public class DeliveryItem
    {
        #region  属性
        public decimal price
        {
            get;
            set;
        }

        public decimal amount
        {
            get;
            set;
        }

        public double qty
        {
            get;
            set;
        }

        public double refund
        {
            get;
            set;
        }

        public string memo
        {
            get;
            set;
        }

        public string picUrl
        {
            get;
            set;
        }

        public string trade_code
        {
            get;
            set;
        }

        public string item_id
        {
            get;
            set;
        }

        public string item_sku_id
        {
            get;
            set;
        }

        public string item_code
        {
            get;
            set;
        }

        public string item_name
        {
            get;
            set;
        }

        public string sku_code
        {
            get;
            set;
        }

        public string sku_name
        {
            get;
            set;
        }

        public string sku_note
        {
            get;
            set;
        }

        public decimal post_fee
        {
            get;
            set;
        }

        public decimal discount_fee
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as its own decimal beside amount and discount_fee; nothing here computes it from
        /// them.
        /// </summary>
        public decimal amount_after
        {
            get;
            set;
        }

        public string order_type
        {
            get;
            set;
        }

        public int platform_flag
        {
            get;
            set;
        }

        public string platform_code
        {
            get;
            set;
        }

        /// <summary>
        /// An int rather than a bool, so it can hold any integer, not just true or false.
        /// </summary>
        public int is_gift
        {
            get;
            set;
        }

        public string businessman_name
        {
            get;
            set;
        }

        /// <summary>
        /// Per-item unique-code records; null unless assigned.
        /// </summary>
        public dUnique[] detail_unique
        {
            get;
            set;
        }

        /// <summary>
        /// Batch records for this line as dBatch, which adds warehousing time and shelf life to the
        /// Batch fields.
        /// </summary>
        public dBatch[] detail_batch
        {
            get;
            set;
        }
        #endregion
    }
}
