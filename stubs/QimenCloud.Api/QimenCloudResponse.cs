// Stand-in for the Qimen cloud SDK (QimenCloud.Api): the base of every reply type. The client fills
// Body and RequestUrl; the other members are read from the reply's JSON.
using Newtonsoft.Json;

namespace QimenCloud.Api
{
    public class QimenCloudResponse
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("sub_message")]
        public string SubMessage { get; set; }

        /// <summary>The reply text as received.</summary>
        [JsonIgnore]
        public string Body { get; set; }

        /// <summary>The address the request was posted to, with its system parameters.</summary>
        [JsonIgnore]
        public string RequestUrl { get; set; }
    }
}
