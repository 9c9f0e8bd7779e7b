/*
 * Posts a warehouse stock adjustment as a single stock-adjustment bill. Upload validates the main
 * table with the warehouse code, checks the goods rows and builds one KctzdItem from the first
 * main row. The item takes SKU and quantity from each detail row and is wrapped in a
 * KctzdAddRequest tagged with branch and bill ids. The remote post result is returned unchanged,
 * and Download is unsupported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ECApi.Base;
using ECApi.Pritalia.Utilities;
using ECApi.Pritalia.Entities.Request.StockData;
using ComradeSoft.Common;
namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// 仓库库存调整
    /// </summary>
    public class WarehouseStockAdjust : ISynch
    {
        /// <summary>
        /// Only the upload direction exists; any download call throws.
        /// </summary>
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

            ECApiUtils.CheckGoodsInfo(dtItem);

            // Only the first main row supplies header values.
            DataRow dr_main = dtMain.Rows[0];

            var kctzd = new KctzdItem();
            kctzd.djbh = DataConverter.ToString(dr_main["StockAdjustID"]);
            // The warehouse code is the location being adjusted.
            kctzd.ckCode = DataConverter.ToString(dr_main["gyWareCode"]);
            // Created, bill date and entry time all use the local clock at upload.
            kctzd.created = DateTime.Now;
            kctzd.rq = DateTime.Now;
            kctzd.zdrq = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            kctzd.zdr = DataConverter.ToString(dr_main["CreateUserName"]);
            kctzd.bz = "仓库库存调整推送:";

            Dictionary<string, string> colMapping = new Dictionary<string, string>();
            colMapping.Add("SkuCode", "sku");
            colMapping.Add("Quantity", "number");
            // Quantities keep their source sign: a row with Quantity -4 goes out as -4.
            kctzd.sku = dtItem.Comrade_ToListObject<KctzdSkuItem>(colMapping);

            KctzdAddRequest reqKctzd = new KctzdAddRequest();
            reqKctzd.kctzdItems = new List<KctzdItem>();
            reqKctzd.kctzdItems.Add(kctzd);
            reqKctzd.BranchId = synchRequest.BranchId;
            reqKctzd.billId = synchRequest.BillId;

            return RequestUtility.PostGetJson(reqKctzd);
        }
    }
}
