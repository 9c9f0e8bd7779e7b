/*
 * Reply shapes. ApiResult adds an untyped data payload to status and message, while ApiResultData
 * carries only status and message.
 */
using System;

namespace ECApi.Pritalia.Entities
{
    using ECApi.Base;
    using ComradeSoft.Common;
    [Serializable]
    public class ApiResult
    {
        public string status { set; get; }
        public string message { set; get; }

        public object data { set; get; }
    }

    public class ApiResultData
    {
        public string status { set; get; }
        public string message { set; get; }
    }
}
