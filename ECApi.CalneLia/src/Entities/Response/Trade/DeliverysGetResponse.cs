/*
 * Reply for a delivery query: the common result fields inherited from GyJsonResult, plus a total
 * count and the delivery records.
 */
using System;

namespace ECApi.CalneLia.Entities.Response.Trade
{
    [Serializable]
   public class DeliverysGetResponse:GyJsonResult
    {
        #region  属性
        public int total
        {
            get;
            set;
        }

        public Delivery[] deliverys
        {
            get;
            set;
        }
        #endregion
    }
}
