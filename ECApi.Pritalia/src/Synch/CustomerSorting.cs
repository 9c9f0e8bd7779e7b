/*
 * Posts a store allocation bill as one CgthtzdItem inside a CgthtzdAddRequest and returns the
 * SynchResult of that post. Upload checks the main table against both the warehouse and store code
 * columns, and returns a failed result carrying the verifier's message if there is one. Otherwise
 * it checks the goods, fills the item from the first MainData row and the goods rows, and wraps it
 * in a one-item request. Download throws NotSupportedException.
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
    /// 店铺分货单
    /// </summary>
    public class CustomerSorting : ISynch
    {
        public SynchResult Download(SynchDownload synchRequest)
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
            var req = new CgthtzdItem();
            req.djbh = DataConverter.ToString(dr["SortingID"]);
            // The stock code sent is the warehouse from gyWareCode, while ghsCode gets the fixed
            // text PfthdAdd rather than a supplier taken from the bill.
            req.ckCode = DataConverter.ToString(dr["gyWareCode"]);
            req.ghsCode = "PfthdAdd";
            // The entry date is the time of the upload, not the bill's creation time.
            req.zdrq = DateTime.Now;
            req.zdr = DataConverter.ToString(dr["CreateUserName"]);
            req.bz = "出货指令推送:";
            req.sub_type = "";
            // Goods columns SkuCode, Price and Quantity fill each line's sku, dj and sl.
            var dic = new Dictionary<string, string>();
            dic.Add("SkuCode", "sku");
            dic.Add("Price", "dj");
            dic.Add("Quantity", "sl");
            req.sku = dtGoods.Comrade_ToListObject<CgthtzdSkuItem>(dic);
            var requestMain = new CgthtzdAddRequest();
            requestMain.cgthtzdItems = new List<CgthtzdItem>();
            requestMain.cgthtzdItems.Add(req);
            requestMain.BranchId = synchRequest.BranchId;
            requestMain.billId = synchRequest.BillId;
            return RequestUtility.PostGetJson(requestMain);
        }
    }
}
