/*
 * Wraps one value of a caller-chosen type, set by the constructor and settable later.
 */
namespace ECApi.Base.ValueTypes
{
    /// <summary>
    /// 单据结果数据 { BillData }
    /// </summary>
    public class b<T>
    {
        public b(T billData)
        {
            BillData = billData;
        }

        public T BillData { get; set; }
    }
}
