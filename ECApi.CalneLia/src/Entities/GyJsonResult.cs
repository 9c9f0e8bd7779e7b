/*
 * Common fields of an API reply. The uploaders branch on success and copy code and errorDesc into
 * their own result, and reply types such as the delivery query extend it.
 */
using System;

namespace ECApi.CalneLia.Entities
{
    /// <summary>
    /// api结果
    /// </summary>
    [Serializable]
    public class GyJsonResult
    {
        public bool success { get; set; }

        public string errorCode { get; set; }

        public string errorDesc { get; set; }

        public string subErrorCode { get; set; }

        public string subErrorDesc { get; set; }
        /// <summary>
        /// 当前动作
        /// </summary>
        public string requestMethod { get; set; }

        public string code { get; set; }

    }
}
