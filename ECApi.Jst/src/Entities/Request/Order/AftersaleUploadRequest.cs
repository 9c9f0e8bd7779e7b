/*
 * A request for the aftersale.upload method, carrying a list of AftersaleUploadItem entries.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Order
{
    [Serializable]
    public class AftersaleUploadRequest : ApiRequest
    {
        public AftersaleUploadRequest() {
            method = "aftersale.upload";
            // Unlike most requests here, the list exists right after construction, so callers can
            // Add items without assigning one first.
            NoNameData = new List<AftersaleUploadItem>();
        }
       
        public List<AftersaleUploadItem> NoNameData { get; set; }
    }
}
