// Stand-in for the Qimen cloud SDK (QimenCloud.Api): the scene request taobao.pos.salesorder.update
// (a POS sales order reported as confirmed and shipped) and its reply, with the members 006 uses.
using System.Collections.Generic;

namespace QimenCloud.Api.sceneqimen.Request
{
    public class TaobaoPosSalesorderUpdateRequest : BaseQimenCloudRequest<Response.TaobaoPosSalesorderUpdateResponse>
    {
        public string OrderBillCode { get; set; }
        public string Status { get; set; }
        public string Confirm { get; set; }
        public string Delivery { get; set; }
        public string DeliveryDate { get; set; }
        public string ShippingCode { get; set; }
        public string ShippingSn { get; set; }
        public string Customerid { get; set; }

        public override string GetApiName()
        {
            return "taobao.pos.salesorder.update";
        }

        public override IDictionary<string, string> GetParameters()
        {
            return new Dictionary<string, string>
            {
                { "orderBillCode", OrderBillCode }, { "status", Status }, { "confirm", Confirm }, { "delivery", Delivery },
                { "deliveryDate", DeliveryDate }, { "shippingCode", ShippingCode }, { "shippingSn", ShippingSn }, { "customerid", Customerid }
            };
        }
    }
}

namespace QimenCloud.Api.sceneqimen.Response
{
    public class TaobaoPosSalesorderUpdateResponse : QimenCloudResponse
    {
    }
}
