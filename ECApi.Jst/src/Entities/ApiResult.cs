using System;

namespace ECApi.Jst.Entities
{
    /// <summary>
    /// 授权返回数据
    /// </summary>
    [Serializable]
    public class ApiResult
    {
        /// <summary>
        ///  结果状态 0成功; 1失败
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 交换结果说明
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 单据编码
        /// </summary>
        public string so_id { get; set; }
        /// <summary>
        /// 返回数据
        /// </summary>
        public object datas { get; set; }
    }

    /// <summary>
    /// A per-item result entry with an optional success flag.
    /// </summary>
    public class ApiResultData
    {
        public string id { get; set; }
        public bool? issuccess { get; set; }
        public string msg { get; set; }
    }
}
