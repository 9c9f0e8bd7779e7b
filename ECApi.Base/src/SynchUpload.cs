/*
 * Describes one upload request: module, bill id, branch, platform and a JSON payload. Datas is
 * read back whole or by top-level key, and any failure returns default(T).
 */
namespace ECApi.Base
{
    /// <summary>
    /// 上传对象
    /// </summary>
    public class SynchUpload
    {
        /// <summary>
        /// 模块ID,ECModuleCode
        /// </summary>
        public string ModuleCode { get; set; }

        /// <summary>
        /// 单据ID
        /// </summary>
        public string BillId { get; set; }


        /// <summary>
        /// 当前分公司ID (4.0或4.1)
        /// </summary>
        public long BranchId { get; set; }

        /// <summary>
        /// 平台类型
        /// </summary>
        public EcPlatformType PlatformType { get; set; }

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
                // A missing key, an unparsable payload or a failed conversion each return
                // default(T) rather than throwing.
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
            catch (System.Exception)
            {
                return default(T);
            }
        }


    }
}
