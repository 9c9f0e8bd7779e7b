/*
 * One stock item record from the reply; iInvSCost is nullable, so a missing cost stays null
 * instead of becoming 0.
 */
using System;

namespace ECApi.YonYou.Entities.Response
{
    /// <summary>
    /// 存货档案：cinvdefine1 品牌，cInvdefine2 条码
    /// </summary>
    [Serializable]
    public class GetInventoryResponse : YouYouResultBase<GetInventoryResponse>
    {
        public string cinvcode { get; set; }
        public string cInvAddCode { get; set; }
        public string cInvName { get; set; }
        public string cComUnitName { get; set; }
        public string cinvdefine1 { get; set; }
        public decimal? iInvSCost { get; set; }
        public string cInvdefine2 { get; set; }
    }
}
