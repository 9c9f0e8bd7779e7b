/*
 * Sends a full stock snapshot for a supplier. Upload validates the main table and returns success
 * with a skip message when there are no detail rows. Otherwise it checks the goods, builds a
 * SyncKcRequest from SKU and quantity per row with the first main row's supplier code as location,
 * and returns the post result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ECApi.Base;
using ECApi.Pritalia.Entities.Request.StockData;
using ECApi.Pritalia.Utilities;
using ComradeSoft.Common;
namespace ECApi.Pritalia.Synch
{
    public class SupplyStockAll : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            // Any returned text fails the call before anything is posted.
            var checkMain = BillVerifyHelper.CheckMainInfo(dtMain, "gyWareCode", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(checkMain))
            {
                SynchResult re = new SynchResult();
                re.IsSuccess = false;
                re.errorDesc = checkMain;
                return re;
            }
            DataTable dtItem = synchRequest.GetData<DataTable>("GoodsDetailData");
            var result = new SynchResult();
            // An empty detail table is a skip, not an error, and returns before the goods check
            // runs.
            if (dtItem == null || dtItem.Rows.Count == 0)
            {
                result.IsSuccess = true;
                result.errorDesc = "404系统跳过:无库存流水";
                return result;
            }

            #region 数据检查
            ECApiUtils.CheckGoodsInfo(dtItem);
            #endregion

            DataRow dr_main = dtMain.Rows[0];

            var req = new SyncKcRequest();
            // Only the first main row supplies the location code.
            req.ckdm = DataConverter.ToString(dr_main["gySupplyCode"]);
            Dictionary<string, string> colMapping = new Dictionary<string, string>();
            colMapping.Add("SkuCode", "skuCode");
            colMapping.Add("Quantity", "sl");
            // Each detail row becomes one stock entry with its quantity sent as is.
            req.kc_data = dtItem.Comrade_ToListObject<SyncKcItem>(colMapping);

            req.BranchId = synchRequest.BranchId;
            req.billId = synchRequest.BillId;

            return RequestUtility.PostGetJson(req);
        }
    }
}
