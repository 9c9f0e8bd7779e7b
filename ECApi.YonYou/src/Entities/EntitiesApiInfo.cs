/*
 * Pairs a branch id with the address its calls go to.
 */
namespace ECApi.YonYou.Entities
{
    /// <summary>
    /// 分公司的中间层接口地址
    /// </summary>
    public class EntitiesApiInfo
    {
        public string JstURL { get; set; }
        public long BranchId { get; set; }
    }
}
