// Stand-in for the maker's common library (ComradeSoft.Common.JsonHelper): JSON text through
// Newtonsoft.Json, which leaves out [JsonIgnore] members.
using Newtonsoft.Json;

namespace ComradeSoft.Common
{
    public static class JsonHelper
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateFormatString = "yyyy-MM-dd HH:mm:ss",
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj, Settings);
        }
    }
}
