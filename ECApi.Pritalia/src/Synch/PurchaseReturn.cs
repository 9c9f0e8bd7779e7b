/*
 * Posts a purchase return bill as one CktcdAddRequest, sent directly with its SKU lines, and
 * returns the SynchResult of that post. Upload returns a failed result carrying the verifier's
 * message when the main table check reports one. Otherwise it checks the goods rows and copies the
 * bill id, warehouse, supplier, dates and creator from the first main row. Download throws
 * NotSupportedException.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.Pritalia.Entities.Request.BasicData;
using ECApi.Pritalia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// 采购退货单
    /// </summary>
    public class PurchaseReturn : ISynch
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
            var req = new CktcdAddRequest();
            req.djbh = DataConverter.ToString(dr["PurchaseReturnId"]);
            req.warehouseCode = DataConverter.ToString(dr["gyWareCode"]);
            // The supplier code is read from the bill's gySupplyCode column.
            req.ghsCode = DataConverter.ToString(dr["gySupplyCode"]);
            // rq and thrq both carry PurchaseReturnDate as text, while zdrq is CreateTime parsed
            // through ToDateNoNull.
            req.rq = DataConverter.ToString(dr["PurchaseReturnDate"]);
            req.thrq = DataConverter.ToString(dr["PurchaseReturnDate"]);
            req.zdrq = DataConverter.ToDateNoNull(DataConverter.ToString(dr["CreateTime"]));
            req.zdr = DataConverter.ToString(dr["CreateUserName"]);
            req.bz = "采购退货推送:";
            // SkuCode, Price and Quantity fill each line's sku, dj and sl.
            var dic = new Dictionary<string, string>();
            dic.Add("SkuCode", "sku");
            dic.Add("Price", "dj");
            dic.Add("Quantity", "sl");
            req.sku = dtGoods.Comrade_ToListObject<CktcdSkuItem>(dic);
            req.BranchId = synchRequest.BranchId;
            req.billId = synchRequest.BillId;
            return RequestUtility.PostGetJson(req);
        }
    }
}
