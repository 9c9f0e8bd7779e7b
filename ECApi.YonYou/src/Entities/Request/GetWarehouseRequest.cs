/*
 * Adds no fields, so GetWarehouse is called without a query string.
 */
using System;

namespace ECApi.YonYou.Entities.Request
{
    [Serializable]
    public class GetWarehouseRequest : YonYouRequestBase
    {
    }
}
