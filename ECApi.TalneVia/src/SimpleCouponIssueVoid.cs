/*
 * XML contracts built around CouponEntryStructure, where each entry describes one coupon range
 * with branch, order, employee and void fields. SimpleCouponIssueRequest and
 * SimpleCouponVoidIssuedRequest each wrap a branch code and a list of entries under their own
 * XmlRoot names. The void response returns entries under SimpleCouponIssueResult.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ECApi.TalneVia.Entities
{
    [Serializable]
    public class CouponEntryStructure
    {
        public string BranchCode { get; set; }
        public string TransDateTime { get; set; }
        public string EmployeeID { get; set; }
        public string CouponCode { get; set; }
        public string OrderNo { get; set; }
        public string CouponStartNo { get; set; }
        public string CouponEndNo { get; set; }
        public Int32 CouponQty { get; set; }
        /// <summary>
        /// Fixed at 0 with no setter. Because XmlSerializer writes only public read/write
        /// properties, it leaves this out of the XML, unlike Pending below, whose empty setter
        /// keeps it in as 0 and drops any value read back.
        /// </summary>
        public Int32 Update { get { return 0; } }
        public string VoidDateTime { get; set; }
        public string VoidEmployeeID { get; set; }
    }

    [Serializable][XmlRootAttribute("SimpleCouponVoidIssued")]
    public class SimpleCouponVoidIssuedRequest
    {
        public string BranchCode { get; set; }
        public List<CouponEntryStructure> CouponEntries { get; set; }
    }

    

    [Serializable]
    [XmlRootAttribute("SimpleCouponIssue")]
    public class SimpleCouponIssueRequest
    {
        /// <summary>
        /// (required) 门店编号
        /// </summary>
        public string BranchCode { get; set; }

        /// <summary>
        /// (required) 为定值 0
        /// </summary>
        public int Pending { get { return 0; } set { } }

        public List<CouponEntryStructure> CouponEntries { get; set; }
    }


    [Serializable]
    [XmlRootAttribute("SimpleCouponVoidIssuedResponse")]
    public class SimpleCouponVoidIssuedResponse : TalneViaResponse
    {
        public List<CouponEntryStructure> SimpleCouponIssueResult { get; set; }
    }
}
