/*
 * Posts a purchase arrival bill as one SpjhdAddRequest, sent directly rather than wrapped in an
 * item list, and returns the SynchResult of the post. Upload returns a failed result when the main
 * table check gives back a message. Otherwise it checks goods and copies the receipt id, date,
 * warehouse, supplier and creator from the first main row. Download throws NotSupportedException.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.Pritalia.Entities.Request.PurchaseData;
using ECApi.Pritalia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;

namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// 采购到货单
    /// </summary>
    public class PurchaseArrive : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }
        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");

            string result = BillVerifyHelper.CheckMainInfo(dtMain, "gyWareCode", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(result))
            {
                SynchResult ret1 = new SynchResult();
                ret1.IsSuccess = false;
                ret1.errorDesc = result;
                return ret1;
            }

            DataTable dtGoods = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(dtGoods);

            DataRow dr = dtMain.Rows[0];
            var req = new SpjhdAddRequest();
            req.djbh = DataConverter.ToString(dr["ReceiptId"]);
            // The entry date is the bill's ReceiptDate rather than the upload time.
            req.zdrq = DataConverter.ToDate(dr["ReceiptDate"]).Value;
            req.warehouseCode = DataConverter.ToString(dr["gyWareCode"]);
            // The supplier code comes from the bill's gySupplyCode column, not a fixed text.
            req.ghsCode = DataConverter.ToString(dr["gySupplyCode"]);
            req.zdr = DataConverter.ToString(dr["CreateUserName"]);
            req.bz = "采购入库推送;";
            // SkuCode, Price and Quantity fill each line's sku, dj and sl.
            var dic = new Dictionary<string, string>();
            dic.Add("SkuCode", "sku");
            dic.Add("Price", "dj");
            dic.Add("Quantity", "sl");
            req.sku = dtGoods.Comrade_ToListObject<SpjhdSkuItem>(dic);
            req.BranchId = synchRequest.BranchId;
            req.billId = synchRequest.BillId;
            return RequestUtility.PostGetJson(req);
        }
    }
}
