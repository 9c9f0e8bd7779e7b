/*
 * Posts a channel return receipt as one PfthdAddRequest, sent directly with its SKU lines, and
 * returns the SynchResult of that post. Upload returns a failed result when the main table check
 * against the warehouse and store code columns gives back a message. Otherwise it checks goods,
 * copies the receipt id, warehouse, store code, dates and creator from the first main row, and
 * maps the goods rows. Download throws NotSupportedException.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.Pritalia.Entities.Request.OrderData;
using ECApi.Pritalia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// 渠道退货单
    /// </summary>
    public class ReceiptCustomerReturn : ISynch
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
            var req = new PfthdAddRequest();
            req.djbh = DataConverter.ToString(dr["ReceiptId"]);
            // The receiving warehouse is the bill's gyWareCode, and the store code becomes khCode.
            req.warehouseCode = DataConverter.ToString(dr["gyWareCode"]);
            // Supplier and the empty ckCode and jgsd are fixed values, not taken from
            // the bill.
            req.khCode = DataConverter.ToString(dr["gyCustCode"]);
            // rq and zdrq take ReceiptDate and CreateTime through ToDate, passing the raw column
            // values instead of their string form.
            req.rq = DataConverter.ToDate(dr["ReceiptDate"]);
            req.ckCode = "";
            req.ghsCode = "PfthdAdd";
            req.bz = "收渠道退货推送";
            req.zdrq = DataConverter.ToDate(dr["CreateTime"]);
            req.zdr = DataConverter.ToString(dr["CreateUserName"]);
            req.jgsd = "";
            // SkuCode, Price and Quantity fill each line's sku, dj and sl.
            var dic = new Dictionary<string, string>();
            dic.Add("SkuCode", "sku");
            dic.Add("Price", "dj");
            dic.Add("Quantity", "sl");
            req.sku = dtGoods.Comrade_ToListObject<PfthdItemDetailItem>(dic);
            req.BranchId = synchRequest.BranchId;
            req.billId = synchRequest.BillId;
            return RequestUtility.PostGetJson(req);
        }
    }
}
