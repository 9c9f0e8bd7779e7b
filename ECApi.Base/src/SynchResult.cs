/*
 * Result of a sync call. It holds a success flag, error and sub-error codes with descriptions, the
 * request method, a code, and a JSON payload that can be read back whole or by top-level key.
 */
using ComradeSoft.Common;
using Newtonsoft.Json.Linq;

namespace ECApi.Base
{
    /// <summary>
    /// 同步结果
    /// </summary>
    public class SynchResult
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccess { get; set; }
        public string errorCode { get; set; }
        public string errorDesc  { get; set; }
        public string subErrorCode { get; set; }
        public string subErrorDesc { get; set; }
        public string requestMethod  { get; set; }
        public string code  { get; set; }
        public string Datas { get; set; }

        public void AddDatas(object objData)
        {
            // Unlike SynchData and SynchUpload, serialization here goes through JsonHelper rather
            // than Json.NET directly.
            Datas = JsonHelper.SerializeObject(objData);
        }

        public T GetData<T>(string Key)
        {
            try
            {
                var dri = Newtonsoft.Json.Linq.JObject.Parse(Datas);
                if (!dri.ContainsKey(Key)) return default(T);

                return dri[Key].ToObject<T>();

            }
            catch (System.Exception)
            {
                return default(T);
            }
        }

        public T GetData<T>()
        {
            try
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Datas);
            }
            catch (System.Exception ex)
            {
                // The failure is written to the log before default(T) is returned. The keyed
                // overload above returns default(T) without logging.
                Log.Instance.WriteLog("TEXT1pageNo",ex);
                return default(T);
            }
        }
    }
}
