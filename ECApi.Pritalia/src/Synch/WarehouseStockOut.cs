/*
 * Pushes a warehouse stock-out bill through the same kctzd.add service used for stock-in. Upload
 * validates the main table, maps its first row and the goods rows into one KctzdItem with negated
 * quantities, and posts it. Download is not supported.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Pritalia.Synch
{
    using ECApi.Base;
    using ECApi.Pritalia.Entities.Request;
    using ECApi.Pritalia.Entities.Request.StockData;
    using ECApi.Pritalia.Entities.Response;
    using ECApi.Pritalia.Entities.Response.StockData;
    using ECApi.Pritalia.Utilities;
    using ComradeSoft.Common;
    using System.Data;



    public class WarehouseStockOut : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotImplementedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            string vaildateResult = BillVerifyHelper.CheckMainInfo(dtMain, "gyWareCode", "gyCustCode", "BillSource");
            // A non-blank validation message returns a failed result before any mapping takes
            // place.
            if (!string.IsNullOrWhiteSpace(vaildateResult))
                return new SynchResult { IsSuccess = false, errorDesc = vaildateResult };

            DataTable dtGoodsDetail = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(dtGoodsDetail);

            #region 处理数据

            DataRow rowMain = dtMain.Rows[0];
            KctzdItem kctzd = new KctzdItem();
            kctzd.djbh = DataConverter.ToString(rowMain["OutboundId"]);
            kctzd.ckCode = DataConverter.ToString(rowMain["gyWareCode"]);
            kctzd.zdrq = DataConverter.ToString(rowMain["OutboundDate"]);
            // ToDate's nullable result is unwrapped with Value, which throws
            // InvalidOperationException when the OutboundDate cell yields no date.
            kctzd.rq = DataConverter.ToDate(rowMain["OutboundDate"]).Value;
            kctzd.created = DataConverter.ToDateNoNull(DataConverter.ToString(rowMain["CreateTime"]));
            kctzd.zdr = DataConverter.ToString(rowMain["CreateUserName"]);
            kctzd.bz = "仓库调出推送:";

            // Price is not mapped here, so the mapping leaves dj unset on every line.
            Dictionary<string, string> mapper = new Dictionary<string, string>();
            mapper.Add("SkuCode", "sku");
            mapper.Add("Quantity", "number");
            kctzd.sku = dtGoodsDetail.Comrade_ToListObject<KctzdSkuItem>(mapper);
            // Quantities are negated so that the adjustment records a decrease. For example, a row
            // with Quantity 5 is sent as number -5. This step must run after the list is built.
            kctzd.sku.ForEach(p => { p.number = p.number * -1; });

            KctzdAddRequest kctzdRequest = new KctzdAddRequest();
            kctzdRequest.BranchId = synchRequest.BranchId;
            kctzdRequest.kctzdItems = new List<KctzdItem>();
            kctzdRequest.kctzdItems.Add(kctzd);
            kctzdRequest.BranchId = synchRequest.BranchId;
            kctzdRequest.billId = synchRequest.BillId;
            #endregion

            // Returns the outcome of the post as this upload's SynchResult.
            return RequestUtility.PostGetJson<KctzdAddRequest>(kctzdRequest);
        }
    }
}
