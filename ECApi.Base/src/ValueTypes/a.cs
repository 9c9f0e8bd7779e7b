/*
 * Holds two values of caller-chosen types, set together by the constructor and settable
 * afterwards.
 */
namespace ECApi.Base.ValueTypes
{
    /// <summary>
    /// 下载结果数据 { IsCache, BillData }
    /// </summary>
    public class a<T1, T2>
    {
        public a(T1 isCache, T2 billData)
        {
            IsCache = isCache;
            BillData = billData;
        }

        public T1 IsCache { get; set; }
        public T2 BillData { get; set; }
    }
}
