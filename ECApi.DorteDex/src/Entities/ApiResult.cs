/*
 * Plain status, message and untyped data triple for an API reply.
 */
using System;

namespace ECApi.DorteDex.Entities
{
    [Serializable]
    public class ApiResult
    {
        public string status { get; set; }
        public string message { get; set; }
        public object data { get; set; }
    }
}
