using System;

namespace ECApi.YonYou.Entities.Response
{
    /// <summary>
    /// 保存结果：StatusCode "200" 为成功，否则 Info 为错误说明
    /// </summary>
    [Serializable]
    public class GetSaveIntermediateResponse
    {
        public string StatusCode { get; set; }
        public string Info { get; set; }
    }
}
