/*
 * Data holder for one goods batch: a batch number, a quantity held as a double, and production and
 * validity dates that may be null.
 */
using System;

namespace ECApi.CalneLia.Entities.Response.Trade
{
   public class Batch
    {
        #region  属性
        public System.String batchNumber
        {
            get;
            set;
        }

        public System.Double qty
        {
            get;
            set;
        }

        public System.Nullable<System.DateTime> productionTime
        {
            get;
            set;
        }

        public System.Nullable<System.DateTime> validTime
        {
            get;
            set;
        }
        #endregion

    }
}
