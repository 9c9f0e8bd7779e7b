/*
 * XML contracts for redeeming coupons. The request sends a branch code, a Pending fixed at 0 and
 * CouponEntryStructure entries, and the response returns entries under its own XmlRoot name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ECApi.TalneVia.Entities
{
    [Serializable]
    [XmlRootAttribute("SimpleCouponRedemptionResponse")]
    public class SimpleCouponRedemptionResponse : TalneViaResponse
    {
        public List<CouponEntryStructure> CouponEntries { get; set; }
    }

    [Serializable]
    [XmlRootAttribute("SimpleCouponRedemption")]
    public class SimpleCouponRedemptionRequest
    {
        public string BranchCode { get; set; }

        /// <summary>
        /// 为定值 0
        /// </summary>
        public int Pending { get { return 0; } set { } }

        
        public List<CouponEntryStructure> CouponEntries { get; set; }
    }
}
