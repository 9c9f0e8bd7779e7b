/*
 * Carries a bill id together with its payload, stored as a JSON string. Values can be read back as
 * a whole object, or per top-level key for JSON objects; any parse or conversion failure returns
 * default(T).
 */
using System;

namespace ECApi.Base
{
    /// <summary>
    /// 同步数据
    /// </summary>
    public class SynchData
    {
        /// <param name="sBillId"></param>
        /// <param name="objData">可以是JSON</param>
        public SynchData(string sBillId, object objData)
        {
            BillId=sBillId;
            // Serializes objData through Json.NET. A string argument is therefore stored as a JSON
            // string value, so keyed lookups on it return default.
            AddDatas(objData);
        }

        /// <summary>
        ///  单据ID
        /// </summary>
        public string BillId { get; set; }

        /// <summary>
        /// 详细数据
        /// </summary>
        public string Datas { get; set; }

        public void AddDatas(object objData)
        {
            Datas = Newtonsoft.Json.JsonConvert.SerializeObject(objData);
        }

        public T GetData<T>(string Key)
        {
            try
            {
                var dri = Newtonsoft.Json.Linq.JObject.Parse(Datas);
                // A missing key returns default(T). A null or non-object Datas makes Parse throw,
                // and the catch also returns default(T).
                if (!dri.ContainsKey(Key)) return default(T);

                return dri[Key].ToObject<T>();

            }
            catch (Exception)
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
            catch (Exception)
            {
                return default(T);
            }
        }

    }
}
