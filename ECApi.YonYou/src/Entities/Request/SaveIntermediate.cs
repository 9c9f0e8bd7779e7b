/*
 * Bill header plus its lines, posted as JSON by GetSaveIntermediateRequest with Json.NET's default
 * settings. Every property is sent, and null ones are sent as null.
 */
using System;
using System.Collections.Generic;

namespace ECApi.YonYou.Entities.Request
{
    /// <summary>
    /// 中间层发货单（退货单 breturnflag = true）
    /// </summary>
    [Serializable]
    public class SaveIntermediate
    {
        public string cdlcode { get; set; }
        public string ccuscode { get; set; }
        public string cdepcode { get; set; }
        public string cpersoncode { get; set; }
        public string cstcode { get; set; }
        public string cvouchtype { get; set; }
        /// <summary>
        /// This is a DateTime, so it is written in Json.NET's default ISO 8601 form rather than in
        /// a custom pattern.
        /// </summary>
        public DateTime ddate { get; set; }
        /// <summary>
        /// This is a bool, so it is always sent, as false when it was never set.
        /// </summary>
        public bool breturnflag { get; set; }
        public string cDefine1 { get; set; }
        public string cDefine2 { get; set; }
        public string cDefine3 { get; set; }
        public string cDefine10 { get; set; }
        public string cDefine11 { get; set; }
        public string cDefine12 { get; set; }
        public string cDefine13 { get; set; }
        /// <summary>
        /// Lines go out as a JSON array in list order, and a null list is sent as null.
        /// </summary>
        public List<SaveIntermediateDetail> detail { get; set; }
    }

    /// <summary>
    /// 中间层发货单明细
    /// </summary>
    [Serializable]
    public class SaveIntermediateDetail
    {
        public string cwhcode { get; set; }
        public string cinvcode { get; set; }
        /// <summary>
        /// Decimal fields default to 0 and are sent as 0 when left unset.
        /// </summary>
        public decimal iquantity { get; set; }
        public decimal iquotedprice { get; set; }
        public decimal iTaxUnitPrice { get; set; }
        public decimal KL { get; set; }
        public decimal iDisCount { get; set; }
        public decimal isum { get; set; }
        public decimal itaxrate { get; set; }
        public string citemcode { get; set; }
        public string pid { get; set; }
    }
}
