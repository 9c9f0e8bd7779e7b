// Stand-in for the maker's cloud gateway client (Comradesoft.Cloud.API.Entity), which can't be had:
// the envelope that ECApi.KingDee and ECApi.DorteDex post to the gateway and the one it
// answers with. Only the members the callers use.
namespace Comradesoft.Cloud.API.Entity
{
    /// <summary>
    /// One gateway call: who calls (LicenseId, AppKey, Token), what (Method, a service path such as
    /// "security/token"), the business body (ReqBody, JSON text), when (TimeStamp) and the Sign
    /// that APISignature computes over all of these. Posted as JSON.
    /// </summary>
    public class APIRequest
    {
        public string LicenseId { get; set; }
        public string AppKey { get; set; }
        public string Method { get; set; }
        public string TimeStamp { get; set; }
        public string Token { get; set; }
        public string ReqBody { get; set; }
        public string Sign { get; set; }
    }

    /// <summary>The gateway's answer: IsError with ErrCode/ErrMsg, or the service's reply as JSON text in RspBody.</summary>
    public class APIResponse
    {
        public bool IsError { get; set; }
        public string ErrCode { get; set; }
        public string ErrMsg { get; set; }
        public string RspBody { get; set; }
    }
}
