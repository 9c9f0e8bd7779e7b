using System;

namespace ECApi.YonYou.Entities.Response
{
    /// <summary>
    /// 中间层返回记录的基类
    /// </summary>
    [Serializable]
    public class YouYouResultBase<T>
    {
    }
}
