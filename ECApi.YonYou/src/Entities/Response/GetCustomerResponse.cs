/*
 * One customer record from the reply, holding only its code and name.
 */
using System;

namespace ECApi.YonYou.Entities.Response
{
    [Serializable]
    public class GetCustomerResponse : YouYouResultBase<GetCustomerResponse>
    {
        public string ccuscode { get; set; }
        public string ccusname { get; set; }
    }
}
