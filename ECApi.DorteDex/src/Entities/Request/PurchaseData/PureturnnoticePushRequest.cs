/*
 * Push request for purchase return notices; ApiData returns pureturnnoticeItems unchanged, which
 * PuReturnNotice fills with the bill id, so the body is that bare string rather than JSON.
 */
namespace ECApi.DorteDex.Entities.Request.PurchaseData
{
    public class PureturnnoticePushRequest : ApiRequest
    {
        public PureturnnoticePushRequest()
        {
            serviceType = "dortedex/pureturnnotice/push";
        }
        public string pureturnnoticeItems { get; set; }

        public override string ApiData
        {
            get
            {
                return pureturnnoticeItems;
            }
        }
    }
    public class PuReturnNoticeItem
    {
        public string PuReturnNoticeId { get; set; }
    }
}
