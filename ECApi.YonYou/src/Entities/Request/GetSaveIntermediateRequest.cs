/*
 * Called as GetSaveIntermediate; the body is only the serialized jsonObject bill, so a null bill
 * posts null.
 */
using System;
using Newtonsoft.Json;

namespace ECApi.YonYou.Entities.Request
{
    /// <summary>
    /// 保存中间层发货单，POST jsonObject
    /// </summary>
    [Serializable]
    public class GetSaveIntermediateRequest : YonYouRequestBase
    {
        public SaveIntermediate jsonObject { get; set; }

        public override string getParameter()
        {
            return JsonConvert.SerializeObject(jsonObject);
        }
    }
}
