using ECApi.Base;
using ECApi.Jst.Entities.Request.BasicData;
using ECApi.Jst.Entities.Response.BasicData;
using ECApi.Jst.Utilities;
using System.Data;

namespace ECApi.Jst.Synch
{
    public partial class CustomerInfo : ISynch
    {
        /// <summary>
        /// Lists shops as code, name and nick rows for customer mapping, paging at most 100 per
        /// request.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            SynchResult synchResult = new SynchResult();
            ShopRequest warehouseRequest = new ShopRequest();
            warehouseRequest.BranchId = synchDownload.BranchId;
            warehouseRequest.page_index = synchDownload.PageIndex;
            warehouseRequest.page_size = synchDownload.PageSize;

            if (!(warehouseRequest.page_size < 100))
                warehouseRequest.page_size = 100;

            ShopResponse response = RequestUtility.PostGetJson<ShopResponse>(warehouseRequest);
            if (response.code == 0)
            {
                var queryWarehouseData = response.datas;
                // An empty shop list still returns success with an empty table, so callers always
                // receive BillData when the code is 0.
                if (queryWarehouseData == null || queryWarehouseData.Count == 0)
                    queryWarehouseData = new System.Collections.Generic.List<JstShop>();

                DataTable returnItemDatas = new DataTable();
                returnItemDatas.Columns.Add("GyCode", typeof(string));
                returnItemDatas.Columns.Add("GyName", typeof(string));
                returnItemDatas.Columns.Add("GyNick", typeof(string));

                foreach (var refundSingleQueryData in queryWarehouseData)
                {
                    returnItemDatas.Rows.Add(new object[] { refundSingleQueryData.shop_id, refundSingleQueryData.shop_name, refundSingleQueryData.nick});
                }

                synchResult.AddDatas(new { HasNext = response.has_next, BillData = returnItemDatas });
                synchResult.IsSuccess = true;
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
