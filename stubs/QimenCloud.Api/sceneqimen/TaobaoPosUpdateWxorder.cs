// Stand-in for the Qimen cloud SDK (QimenCloud.Api): the scene request taobao.pos.update.wxorder
// (a POS web order cancelled) and its reply, with the members 006 uses.
using System.Collections.Generic;

namespace QimenCloud.Api.sceneqimen.Request
{
    public class TaobaoPosUpdateWxorderRequest : BaseQimenCloudRequest<Response.TaobaoPosUpdateWxorderResponse>
    {
        public string OrderCode { get; set; }
        public string CancelType { get; set; }
        public string Customerid { get; set; }

        public override string GetApiName()
        {
            return "taobao.pos.update.wxorder";
        }

        public override IDictionary<string, string> GetParameters()
        {
            return new Dictionary<string, string> { { "orderCode", OrderCode }, { "cancelType", CancelType }, { "customerid", Customerid } };
        }
    }
}

namespace QimenCloud.Api.sceneqimen.Response
{
    public class TaobaoPosUpdateWxorderResponse : QimenCloudResponse
    {
    }
}
