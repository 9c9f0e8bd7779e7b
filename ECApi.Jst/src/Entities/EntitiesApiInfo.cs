/*
 * Holds one branch's connection settings, which the ApiRequest.BranchId setter copies onto a
 * request.
 */
using ECApi.Jst;
using ECApi.Jst.Utilities;

namespace ECApi.Jst.Entities
{
    public class EntitiesApiInfo
    {
        public string JstURL { get; set; }
        public string partnerid { get; set; }
        public string patrnerkey { get; set; }
        public string token { get; set; }
        public long BranchId { get; set; }
    }
}
