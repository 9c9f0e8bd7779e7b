/*
 * Builds the sorting push request: ApiData returns the sortingItems string exactly as set, with no
 * serialization.
 */
using ECApi.Base;

namespace ECApi.DorteDex.Entities.Request.OrderData
{
    public class SortingPushRequest: ApiRequest
    {
        public SortingPushRequest()
        {
            serviceType = "dortedex/sorting/push";
        }

        public string sortingItems { get; set; }

        public override string ApiData
        {
            get { return sortingItems; }
        }
    }

    /// <summary>
    /// Holds a single sorting ID, whereas SortingPushRequest carries its items as a plain string
    /// rather than as this type.
    /// </summary>
    public class SortingItem {
      public string SortingID { get; set; }
    }
}
