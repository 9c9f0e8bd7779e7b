/*
 * Builds the "sizes.add" request. Its ApiData is the sizeItems list serialized by JsonHelper, so
 * the size entries are the whole payload.
 */
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    public class SizeAddRequest : ApiRequest
    {
        public SizeAddRequest()
        {
            serviceType = "sizes.add";
        }
        public List<SizeItem> sizeItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(sizeItems);
            }

        }
    }
}
