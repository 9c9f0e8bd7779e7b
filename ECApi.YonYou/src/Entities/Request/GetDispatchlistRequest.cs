/*
 * Request carrying a BillId and a cdlcode, used to fetch dispatch lists.
 */
namespace ECApi.YonYou.Entities.Request
{
    public class GetDispatchlistRequest: YonYouRequestBase
    {
        public override string BillId { get; set; }
        public string cdlcode { get; set; }
    }
}
