/*
 * Posts a store receipt bill as one KctzdItem wrapped in a KctzdAddRequest and returns the
 * SynchResult of the post. Upload stops with a failed result when BillVerifyHelper returns a
 * message. Otherwise it checks the goods table, copies the ReceiptID, store code and creator from
 * the first main row, and maps the goods rows to SKU lines. Download throws NotSupportedException.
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
    /// 店铺入库单
    /// </summary>
    public class CustomerStockIn : ISynch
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
            req.djbh = DataConverter.ToString(dr["ReceiptID"]);
            req.ckCode = DataConverter.ToString(dr["gyCustCode"]);
            // created is parsed here from CreateTime but reassigned to the current time a few
            // lines below, so the value actually sent is the upload time.
            req.created = DataConverter.ToDateNoNull(DataConverter.ToString(dr["CreateTime"]));
            // rq and zdrq also use the current time; zdrq is text in yyyy-MM-dd HH:mm:ss form.
            req.rq =  DateTime.Now;
            req.zdrq = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            req.zdr = DataConverter.ToString(dr["CreateUserName"]);
            req.created = DateTime.Now;
            req.bz = "店铺调入单;";
            // SkuCode fills sku and Quantity fills number; no price column is mapped.
            var dic = new Dictionary<string, string>();
            dic.Add("SkuCode", "sku");
            dic.Add("Quantity", "number");
            req.sku = dtGoods.Comrade_ToListObject<KctzdSkuItem>(dic);
            var requestMain = new KctzdAddRequest();
            requestMain.kctzdItems = new List<KctzdItem>();
            requestMain.kctzdItems.Add(req);
            requestMain.BranchId = synchRequest.BranchId;
            requestMain.billId = synchRequest.BillId;
            return RequestUtility.PostGetJson(requestMain);
        }
    }
}
