/*
 * Builds the warehouse push request: the constructor fixes serviceType, and ApiData returns
 * warehouseItems exactly as set, with no serialization.
 */
using ECApi.Base;

namespace ECApi.DorteDex.Entities.Request.BasicData
{
    public class WarehousePushRequest: ApiRequest
    {
        public WarehousePushRequest()
        {
            serviceType = "dortedex/warehouse/push";
        }

        public string warehouseItems { get; set; }

        public override string ApiData
        {
            get { return warehouseItems; }
        }
    }

}
