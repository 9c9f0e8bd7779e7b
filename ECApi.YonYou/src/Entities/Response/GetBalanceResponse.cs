/*
 * One reply row, read by property name; SalesItemId is nullable, so it stays null when the reply
 * lacks it.
 */
using System;

namespace ECApi.YonYou.Entities.Response
{
    /// <summary>
    /// 客户（cDwCode）某销售项目（cItemCode）的余额 ye；SalesItemId 由本地销售项目补上
    /// </summary>
    [Serializable]
    public class GetBalanceResponse : YouYouResultBase<GetBalanceResponse>
    {
        public string cDwCode { get; set; }
        public string cItemCode { get; set; }
        public decimal ye { get; set; }
        public long? SalesItemId { get; set; }
    }
}
