/*
 * Builds the "colors.add" request. Its ApiData is the colorItems list serialized by JsonHelper, so
 * only the color entries are sent as data.
 */
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.BasicData
{
    public class ColorAddRequest : ApiRequest
    {
        public ColorAddRequest()
        {
            serviceType = "colors.add";
        }
        public List<ColorItem> colorItems { get; set; }

        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(colorItems);
            }

        }
    }
}
