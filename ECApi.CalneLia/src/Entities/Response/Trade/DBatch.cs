/*
 * Data holder for one batch line of a delivery item, used by DeliveryItem.detail_batch. Beyond the
 * fields of Batch it adds a nullable warehousing time and a nullable integer shelf_life, and it is
 * marked Serializable.
 */
using System;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    [Serializable]
   public class dBatch
    {
        #region  属性
        public string batchNumber
        {
            get;
            set;
        }

        public double qty
        {
            get;
            set;
        }

        public Nullable<System.DateTime> productionTime
        {
            get;
            set;
        }

        public Nullable<System.DateTime> validTime
        {
            get;
            set;
        }

        public Nullable<System.DateTime> warehousing_time
        {
            get;
            set;
        }

        public Nullable<int> shelf_life
        {
            get;
            set;
        }
        #endregion
    }
}
