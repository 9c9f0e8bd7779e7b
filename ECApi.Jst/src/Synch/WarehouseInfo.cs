/*
 * Pulls one page of warehouses from the order platform and expands each into four code and name
 * rows, returned under BillData with HasNext. A non-zero code returns failure with that code and
 * message. A success with no warehouses returns success without any BillData, unlike the shop
 * download. Upload is not supported.
 */
using ECApi.Base;
using ECApi.Jst.Entities.Request.BasicData;
using ECApi.Jst.Entities.Response.BasicData;
using ECApi.Jst.Utilities;
using System.Data;

namespace ECApi.Jst.Synch
{
    public partial class WarehouseInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            SynchResult synchResult = new SynchResult();
            WarehouseRequest warehouseRequest = new WarehouseRequest();
            warehouseRequest.BranchId = synchDownload.BranchId;
            warehouseRequest.page_index = synchDownload.PageIndex;
            warehouseRequest.page_size = synchDownload.PageSize;

            // Same cap as the shop download: page sizes of 100 or more are sent as 100.
            if (!(warehouseRequest.page_size < 100))
                warehouseRequest.page_size = 100;

            WarehouseResponse response = RequestUtility.PostGetJson<WarehouseResponse>(warehouseRequest);

            if (response.code != 0)
            {
                synchResult.IsSuccess = false;
                synchResult.errorCode = response.code.ToString();
                synchResult.errorDesc = response.msg;
                return synchResult;
            }
            else
            {
                synchResult.IsSuccess = true;
                if (response.datas == null || response.datas.Count == 0)
                    return synchResult;

                var queryWarehouseData = response.datas;
                if (queryWarehouseData == null || queryWarehouseData.Count == 0)
                    queryWarehouseData = new System.Collections.Generic.List<JstWarehouse>();

                DataTable returnItemDatas = new DataTable();
                returnItemDatas.Columns.Add("GyCode", typeof(string));
                returnItemDatas.Columns.Add("GyName", typeof(string));

                foreach (var warehouse in queryWarehouseData)
                {
                    // Each warehouse becomes four entries whose codes are wms_co_id plus a suffix
                    // of 1 to 4, so 12 gives 12_1 through 12_4, each with a fixed suffix added to
                    // the name. TradeReturn builds warehousein_code the same way from wms_co_id
                    // and wh_id, so these codes are the ones its returns refer to.
                    returnItemDatas.Rows.Add(new object[] { warehouse.wms_co_id + "_1", warehouse.name + "主仓" });
                    returnItemDatas.Rows.Add(new object[] { warehouse.wms_co_id + "_2", warehouse.name + "销退仓" });
                    returnItemDatas.Rows.Add(new object[] { warehouse.wms_co_id + "_3", warehouse.name + "进货仓" });
                    returnItemDatas.Rows.Add(new object[] { warehouse.wms_co_id + "_4", warehouse.name + "次品仓" });
                }
                synchResult.AddDatas(new { HasNext = response.has_next, BillData = returnItemDatas });
                synchResult.IsSuccess = true;
                // The platform message is copied into errorDesc on success, as in the shop
                // download.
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
