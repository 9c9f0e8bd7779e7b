/*
 * XML contracts for checking a coupon range and for the issue reply. The status request names a
 * branch, coupon code, start and end numbers, a quantity and a CheckType string, and the answer is
 * a single Boolean SimpleCouponStatusResult. SimpleCouponIssueResponse returns a statusCode and
 * the issued entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ECApi.TalneVia.Entities
{
    [Serializable]
    [XmlRootAttribute("SimpleCouponStatus")]
    public class SimpleCouponStatusRequest
    {
        /// <summary>
        /// (required) 门店编号
        /// </summary>
        public string BranchCode { get; set; }
        /// <summary>
        /// (required) 优惠券编号
        /// </summary>
        public string CouponCode { get; set; }
        /// <summary>
        /// (required) 优惠券编号起始
        /// </summary>
        public string CouponNoStart { get; set; }
        /// <summary>
        /// (required) 优惠券编号离结束
        /// </summary>
        public string CouponNoEnd { get; set; }
        /// <summary>
        /// (required) 优惠券数量
        /// </summary>
        public int CouponQty { get; set; }
        /// <summary>
        /// (required) 检查类型
        ///  验证成功状态 1
        ///  验证失败状态 2
        /// </summary>
        public string CheckType { get; set; }//1、验证成功状态，2、验证失败状态

    }

    [Serializable]
    [XmlRootAttribute("SimpleCouponIssueResponse")]
    public class SimpleCouponIssueResponse : TalneViaResponse
    {
        public string statusCode { get; set; }

        /// <summary>
        /// Uses the same CouponEntryStructure shape as the requests, so Update is absent from the
        /// XML here too.
        /// </summary>
        public List<CouponEntryStructure> SimpleCouponIssueResult { get; set; }
    }

    
    [Serializable]
    [XmlRootAttribute("SimpleCouponStatusResponse")]
    public class SimpleCouponStatusResponse : TalneViaResponse
    {
        /// <summary>
        /// One Boolean for the whole range; no per-coupon result comes back in this contract.
        /// </summary>
        public Boolean SimpleCouponStatusResult { get; set; }
    }
}
