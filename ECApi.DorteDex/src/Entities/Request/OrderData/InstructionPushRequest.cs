/*
 * Builds the instruction push request from a typed InstructionPushItem, which ApiData serializes
 * through JsonHelper instead of passing on a prepared string.
 */
using ECApi.Base;

namespace ECApi.DorteDex.Entities.Request.OrderData
{
    public class InstructionPushRequest: ApiRequest
    {
        public InstructionPushRequest()
        {
            serviceType = "dortedex/instruction/push";
        }

        public InstructionPushItem instructionPushItems { get; set; }

        public override string ApiData
        {
            // Serialized again on every read, so changes made to the item after it is assigned
            // still reach the payload.
            get { return ComradeSoft.Common.JsonHelper.SerializeObject(instructionPushItems); }
        }
    }

    public class InstructionPushItem
    {
        public string BillId { get; set; }

        public string Type { get; set; }
    }
}
