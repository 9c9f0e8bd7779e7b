/*
 * Builds a "cgthtzd.cancel" request. Its ApiData is the JSON list held in pftzdItems, and each
 * CgthtzdCancelItem names only the document number djbh to cancel.
 */
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.PurchaseData
{
    public class CgthtzdCancelRequest : ApiRequest
    {
        public CgthtzdCancelRequest()
        {
            serviceType = "cgthtzd.cancel";
        }

        public List<CgthtzdCancelItem> pftzdItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(pftzdItems);
            }

        }
    }

    public class CgthtzdCancelItem
    {
        /// <summary>
        /// 调拨单编号
        /// </summary>
        public string djbh { get; set; }
    }
}
