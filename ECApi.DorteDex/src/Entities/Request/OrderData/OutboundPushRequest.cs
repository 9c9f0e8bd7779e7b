/*
 * Builds the outbound request: it targets the instruction/outbound service path and serializes its
 * OutboundItem through JsonHelper whenever ApiData is read.
 */
using ECApi.Base;

namespace ECApi.DorteDex.Entities.Request.OrderData
{
    public class OutboundPushRequest : ApiRequest
    {
        public OutboundPushRequest()
        {
            serviceType = "dortedex/instruction/outbound";
        }

        public OutboundItem outboundItems { get; set; }

        public override string ApiData
        {
            get { return ComradeSoft.Common.JsonHelper.SerializeObject(outboundItems); }
        }
    }

    /// <summary>
    /// Has the same BillId and Type shape as InstructionPushItem but is a separate type, used by
    /// the outbound request.
    /// </summary>
    public class OutboundItem
    {
        public string BillId { get; set; }

        public string Type { get; set; }
    }
}
