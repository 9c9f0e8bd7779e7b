/*
 * Pulls one page of shops from the order platform and returns them as rows of code, name and nick
 * under BillData, along with the HasNext flag callers use to keep paging. Upload is not supported.
 */
using ECApi.Base;
using ECApi.Jst.Entities.Request.BasicData;
using ECApi.Jst.Entities.Response.BasicData;
using ECApi.Jst.Utilities;
using System.Data;

namespace ECApi.Jst.Synch
{
    public partial class CustomerInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            SynchResult synchResult = new SynchResult();
            ShopRequest shopRequest = new ShopRequest();
            shopRequest.BranchId = synchDownload.BranchId;
            shopRequest.page_index = synchDownload.PageIndex;
            shopRequest.page_size = synchDownload.PageSize;

            // Caps the page size: 100 or more becomes 100, so a request for 250 asks for 100,
            // while smaller values, zero included, pass through unchanged.
            if (!(shopRequest.page_size < 100))
                shopRequest.page_size = 100;

            ShopResponse response = RequestUtility.PostGetJson<ShopResponse>(shopRequest);
            if (response.code == 0)
            {
                var shops = response.datas;
                // A success with no shops still yields an empty table, so a zero code always
                // returns BillData.
                if (shops == null || shops.Count == 0)
                    shops = new System.Collections.Generic.List<JstShop>();

                DataTable returnItemDatas = new DataTable();
                returnItemDatas.Columns.Add("GyCode", typeof(string));
                returnItemDatas.Columns.Add("GyName", typeof(string));
                returnItemDatas.Columns.Add("GyNick", typeof(string));

                foreach (var shop in shops)
                {
                    returnItemDatas.Rows.Add(new object[] { shop.shop_id, shop.shop_name, shop.nick});
                }

                synchResult.AddDatas(new { HasNext = response.has_next, BillData = returnItemDatas });
                synchResult.IsSuccess = true;
                // The platform message is copied into errorDesc even on success.
                synchResult.errorDesc = response.msg;
            }
            else
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = response.msg;
            }

            return synchResult;
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            throw new System.NotSupportedException();
        }
    }
}
