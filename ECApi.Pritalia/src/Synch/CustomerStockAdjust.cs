/*
 * Sends a store stock adjustment as one KctzdItem in a KctzdAddRequest and returns the post's
 * SynchResult. Upload returns a failed result with the verifier's message when the main table
 * check reports one. Otherwise it checks goods and builds the item from the first main row. For
 * bills coded as a rejection release, it flips every quantity's sign and suffixes the bill number
 * before posting. Download throws NotSupportedException.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.Pritalia.Entities.Request.StockData;
using ECApi.Pritalia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// 店铺库存调整
    /// </summary>
    public class CustomerStockAdjust : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }
        public SynchResult Upload(SynchUpload synchRequest)
        { 
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            string result = BillVerifyHelper.CheckMainInfo(dtMain, "", "gyCustCode", "BillSource");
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
            var req = new KctzdItem();
            req.djbh = DataConverter.ToString(dr["StockAdjustID"]);
            req.ckCode = DataConverter.ToString(dr["gyCustCode"]);
            // created, rq and zdrq all use the current time; zdrq goes out as yyyy-MM-dd HH:mm:ss
            // text.
            req.created = DateTime.Now;
            req.rq = DateTime.Now;
            req.zdrq = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            req.zdr = DataConverter.ToString(dr["CreateUserName"]);
            req.bz = "店铺库存调整推送:";
            // SkuCode fills sku and Quantity fills number; no price column is mapped.
            var dic = new Dictionary<string, string>();
            dic.Add("SkuCode", "sku");
            dic.Add("Quantity", "number");
            req.sku = dtGoods.Comrade_ToListObject<KctzdSkuItem>(dic);

            // Only an exact match of the rejection-release coding text reverses the adjustment. A
            // quantity of 5 becomes -5, and bill number SA100 becomes SA100-1, so the reversed
            // bill has a number distinct from the unsuffixed one.
            var CodingCodeText = DataConverter.ToString(dr["CodingCodeText"]);
            if (CodingCodeText == "拒收-释放库存")
            {
                req.sku.ForEach(p=> {
                    p.number = p.number * -1;
                });
                req.djbh = req.djbh + "-1";
            }
            var requestMain = new KctzdAddRequest();
            requestMain.kctzdItems = new List<KctzdItem>();
            requestMain.kctzdItems.Add(req);
            requestMain.BranchId = synchRequest.BranchId;
            requestMain.billId = synchRequest.BillId;
            return RequestUtility.PostGetJson(requestMain);
        }
    }
}
