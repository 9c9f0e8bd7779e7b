using System;

namespace ECApi.KingDee.Entities
{
    /// <summary>
    /// code is 0 on failure and the created id when greater than 0.
    /// </summary>
    [Serializable]
    public class ApiResult
    {
        /// <summary>
        /// 状态编码  0 失败 大于0 ID
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 请求说明
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        ///  金蝶单号
        /// </summary>
        public string so_id { get; set; }
        /// <summary>
        /// 额外数据返回
        /// </summary>
        public object datas { get; set; }
    }

    /// <summary>
    /// issuccess is nullable, so an absent value differs from false.
    /// </summary>
    public class ApiResultData
    {
        /// <summary>
        /// 金蝶单号ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool? issuccess { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string msg { get; set; }
    }
}
