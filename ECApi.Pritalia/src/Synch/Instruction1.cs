/*
 * Sends a warehouse transfer instruction as one CgthtzdItem inside a CgthtzdAddRequest and returns
 * the SynchResult of the post. Upload checks the main table against the outgoing-warehouse and
 * store code columns, and returns a failed result with the verifier's text if one comes back.
 * Otherwise it checks goods and builds the item from the first main row and the goods rows.
 * Download throws NotSupportedException.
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
    /// 仓库调拨指令
    /// </summary>
    public class Instruction1 : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }
        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
             
            //判断是否通过检测
            string result = BillVerifyHelper.CheckMainInfo(dtMain, "gyWareCodeOut", "gyCustCode", "BillSource");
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
            req.djbh = DataConverter.ToString(dr["InstructionId"]);
            // The outgoing warehouse code fills ckCode, and ghsCode gets the fixed text PfthdAdd
            // rather than a supplier from the bill.
            req.ckCode = DataConverter.ToString(dr["gyWareCodeOut"]);
            req.ghsCode = "PfthdAdd";
            req.zdr = DataConverter.ToString(dr["CreateUserName"]);
            // The entry date is the bill's CreateTime, read as a string and parsed with
            // ToDateNoNull, not the upload time.
            req.zdrq = DataConverter.ToDateNoNull(DataConverter.ToString(dr["CreateTime"]));
            req.bz = "仓库调拨指令推送:";
            req.sub_type = "";
            // SkuCode maps to sku, OutPrice to dj and Quantity to sl.
            var dic = new Dictionary<string, string>();
            dic.Add("SkuCode", "sku");
            dic.Add("OutPrice", "dj");
            dic.Add("Quantity", "sl");
            req.sku = dtGoods.Comrade_ToListObject<CgthtzdSkuItem>(dic);
            var requestMain = new CgthtzdAddRequest();
            requestMain.BranchId = synchRequest.BranchId;
            requestMain.billId = synchRequest.BillId;
            requestMain.cgthtzdItems = new List<CgthtzdItem>();
            // A total of 1 matches the single item added to cgthtzdItems.
            requestMain.total = 1;
            requestMain.cgthtzdItems.Add(req);
            return RequestUtility.PostGetJson(requestMain);
        }
    }
}
