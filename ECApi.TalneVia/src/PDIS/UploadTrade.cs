/*
 * Trade upload reply with a description and a string list under ItemsPackage, plus
 * UploadTrade_ECTradeCouponNum, a row tying a TradeId and ItemCode to a QTY and a coupon number.
 */
using System;
using System.Collections.Generic;
using ECApi.TalneVia.Utilities;

namespace ECApi.TalneVia.Entities.PDIS
{
    public class UploadTradeResponse : TalneViaResponse
    {
        public UploadTradeResponseItem ItemsPackage { get; set; }
    }

    public class UploadTradeResponseItem
    {
        public String description { get; set; }

        public List<String> datas { get; set; }
    }
    public class UploadTrade_ECTradeCouponNum
    {
        public Int64 Id { get; set; }
        public String TradeId { get; set; }
        public String ItemCode { get; set; }
        public Int32 QTY { get; set; }
        public String CouponNumber { get; set; }
        public String CouponItemCode { get; set; }
    }
}
