/*
 * Pushes a warehouse stock-in bill. Upload validates the main table, maps its first row and the
 * goods rows into one KctzdItem, wraps that item in a KctzdAddRequest and posts it. Download is
 * not supported.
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

    public class WarehouseStockIn : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            // Any download call ends here with NotImplementedException.
            throw new NotImplementedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            // A non-blank message from the check means the main data failed validation, and the
            // bill is returned as failed before any mapping.
            string vaildateResult = BillVerifyHelper.CheckMainInfo(dtMain, "gyWareCode", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(vaildateResult))
                return new SynchResult { IsSuccess = false, errorDesc = vaildateResult };

            DataTable dtGoodsDetail = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(dtGoodsDetail);

            #region 处理数据
            // Only the first main row is read. ReceiptDate feeds both the text zdrq and the parsed
            // date rq.
            DataRow rowMain = dtMain.Rows[0];
            KctzdItem kctzd = new KctzdItem();
            kctzd.djbh = DataConverter.ToString(rowMain["ReceiptId"]);
            kctzd.ckCode = DataConverter.ToString(rowMain["gyWareCode"]);
            kctzd.zdrq = DataConverter.ToString(rowMain["ReceiptDate"]);
            kctzd.rq = DataConverter.ToDateNoNull(DataConverter.ToString(rowMain["ReceiptDate"]));
            kctzd.zdr = DataConverter.ToString(rowMain["CreateUserName"]);
            kctzd.bz = "仓库调入推送:";
            kctzd.created = DataConverter.ToDateNoNull(DataConverter.ToString(rowMain["CreateTime"]));

            // Maps the detail columns to KctzdSkuItem properties: SkuCode to sku, Price to dj and
            // Quantity to number. For example, a row with Quantity 5 posts number 5, an increase.
            Dictionary<string, string> mapper = new Dictionary<string, string>();
            mapper.Add("SkuCode", "sku");
            mapper.Add("Price", "dj");
            mapper.Add("Quantity", "number");
            kctzd.sku = dtGoodsDetail.Comrade_ToListObject<KctzdSkuItem>(mapper);

            KctzdAddRequest kctzdRequest = new KctzdAddRequest();
            kctzdRequest.BranchId = synchRequest.BranchId;
            kctzdRequest.kctzdItems = new List<KctzdItem>();
            kctzdRequest.kctzdItems.Add(kctzd);
            kctzdRequest.BranchId = synchRequest.BranchId;
            kctzdRequest.billId = synchRequest.BillId;
            #endregion

            // The request travels as serviceType "kctzd.add", with a one-element array as its
            // payload.
            return RequestUtility.PostGetJson<KctzdAddRequest>(kctzdRequest);
        }
    }
}
