/*
 * Builds one stock-adjustment bill from a store outbound bill and posts it to the remote system.
 * Upload validates the main table, then checks the goods rows. It copies header fields from the
 * first main row and takes SKU and quantity from every detail row, negating each quantity. It
 * wraps the single item in a KctzdAddRequest tagged with branch and bill ids and returns the post
 * result unchanged. Download is not supported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ECApi.Base;
using ECApi.Pritalia.Entities.Request.OrderData;
using ECApi.Pritalia.Utilities;
using ECApi.Pritalia.Entities.Request.StockData;
using ComradeSoft.Common;
namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// 店铺出库
    /// </summary>
    public class CustomerStockOut : ISynch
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

            // The first argument is blank, so only gyCustCode and BillSource are checked here; any
            // returned text fails the call before anything is posted.
            var checkMain = BillVerifyHelper.CheckMainInfo(dtMain, "", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(checkMain))
            {
                SynchResult re = new SynchResult();
                re.IsSuccess = false;
                re.errorDesc = checkMain;
                return re;
            }

            DataTable dtItem = synchRequest.GetData<DataTable>("GoodsDetailData");

            ECApiUtils.CheckGoodsInfo(dtItem);

            // Only the first main row is read; any further rows are ignored.
            DataRow dr_main = dtMain.Rows[0];

            var kctzd = new KctzdItem();
            kctzd.djbh = DataConverter.ToString(dr_main["CustOutboundId"]);
            kctzd.ckCode = DataConverter.ToString(dr_main["gyCustCode"]);
            // The bill date, entry time and created time all come from the local clock at upload,
            // not from the source bill.
            kctzd.rq = DateTime.Now;
            kctzd.zdrq = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            kctzd.zdr = DataConverter.ToString(dr_main["CreateUserName"]);
            kctzd.created = DateTime.Now;
            kctzd.bz = "店铺调出单;";

            Dictionary<string, string> colMapping = new Dictionary<string, string>();
            colMapping.Add("SkuCode", "sku");
            colMapping.Add("Quantity", "number");
            kctzd.sku = dtItem.Comrade_ToListObject<KctzdSkuItem>(colMapping);
            // Store outbound lowers stock, so every quantity is flipped: a detail row with
            // Quantity 5 is sent as -5, and -2 would become 2.
            kctzd.sku.ForEach(p => p.number = p.number * -1);

            KctzdAddRequest reqKctzd = new KctzdAddRequest();
            reqKctzd.kctzdItems = new List<KctzdItem>();
            reqKctzd.kctzdItems.Add(kctzd);
            reqKctzd.BranchId = synchRequest.BranchId;
            reqKctzd.billId = synchRequest.BillId;

            return RequestUtility.PostGetJson(reqKctzd);
        }
    }
}
