/*
 * Builds the goods push request: serviceType is fixed at construction, and ApiData returns
 * goodsItems unchanged.
 */
using ECApi.Base;

namespace ECApi.DorteDex.Entities.Request.GoodsData
{
    public class GoodsPushRequest: ApiRequest
    {
        public GoodsPushRequest()
        {
            serviceType = "dortedex/goods/push";
        }

        public string goodsItems { get; set; }

        public override string ApiData
        {
            get { return goodsItems; }
        }
    }
}
