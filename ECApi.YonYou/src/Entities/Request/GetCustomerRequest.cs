/*
 * Adds no fields, so the GetCustomer call carries no query string.
 */
using System;

namespace ECApi.YonYou.Entities.Request
{
    [Serializable]
    public class GetCustomerRequest : YonYouRequestBase
    {
    }
}
