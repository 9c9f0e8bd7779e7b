/*
 * Push request for receipt notices; ApiData returns receiptNoticeItems unchanged, which
 * ReceiptNotice fills with the bill id, so the body is that bare string rather than JSON.
 */
namespace ECApi.DorteDex.Entities.Request.PurchaseData
{
    public class ReceiptNoticePushRequest : ApiRequest
    {
        public ReceiptNoticePushRequest()
        {
            serviceType = "dortedex/receiptnotice/push";
        }
        public string receiptNoticeItems { get; set; }

        public override string ApiData
        {
            get
            {
                return receiptNoticeItems;
            }
        }
    }
    public class ReceiptNoticeItem
    {
        public string ReceiptNoticeId { get; set; }
    }
}
