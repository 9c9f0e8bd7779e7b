/*
 * Posts a purchase return bill and, once it is accepted, sends a second request that confirms the
 * stock out. Upload validates the tables, maps the first main row and every detail row into a
 * PurchaseReturnRequest, and posts it. On success it waits three seconds on a worker thread, then
 * posts a PurchaseReturnOutRequest carrying the code returned by the first call, and blocks until
 * that finishes. Both requests write into the same SynchResult, so after a successful first call
 * the returned object reflects the confirmation.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading;

using ComradeSoft.Common;

using ECApi.Base;
using ECApi.CalneLia.Entities;
using ECApi.CalneLia.Entities.Request;
using ECApi.CalneLia.Entities.Request.Purchase;
using ECApi.CalneLia.Utilities;

namespace ECApi.CalneLia.Synch
{
    public class PurchaseReturn : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            // Only upload is implemented, so a download request for this bill type throws.
            throw new System.NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();

            //取出主数据与明细数据
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");

            #region 主数据校验

            //校验主数据
            string errorMsg = BillVerifyHelper.CheckMainInfo(dtMain, "gyWareCode", "", "BillSource");
            if (!string.IsNullOrWhiteSpace(errorMsg))
            {
                SynchResult result1 = new SynchResult();

                result1.IsSuccess = false;
                result1.errorDesc = errorMsg;
                return result1;
            }

            //获取明细数据
            DataTable dtDetail = synchRequest.GetData<DataTable>("GoodsDetailData");

            ECApiUtils.CheckGoodsInfo(dtDetail);

            #endregion

            // Header fields are read from the first main row only.
            DataRow dr = dtMain.Rows[0];

            #region 主数据
            PurchaseReturnRequest returnRequest = new PurchaseReturnRequest();
            var purchaseReturnID = DataConverter.ToString(dr["PurchaseReturnId"]);
            returnRequest.BillId = purchaseReturnID;//退货单单号
            returnRequest.warehouse_code = DataConverter.ToString(dr["gyWareCode"]);//仓库编码
            returnRequest.supplier_code = DataConverter.ToString(dr["gySupplyCode"]);//供货商编码
            // Unlike the other uploads, no fixed prefix is added: the note is the incoming BillId,
            // a semicolon and the Remark.
            returnRequest.note = synchRequest.BillId + ";" + DataConverter.ToString(dr["Remark"]);//备注
            returnRequest.BranchId = DataConverter.ToLong(dr["BranchId"], 0);
            #endregion

            #region 子数据

            // A list is used instead of a pre-sized array, and it is converted with ToArray once
            // all rows pass.
            List<GoodsNoUniqueItem> items = new List<GoodsNoUniqueItem>();
            foreach (DataRow row in dtDetail.Rows)
            {
                string skuCode = DataConverter.ToString(row["SkuCode"]);
                string barCode = DataConverter.ToString(row["BarCode"]);
                string goodsNo = DataConverter.ToString(row["GoodsNo"]);

                // A blank SkuCode throws out of Upload, so neither the return nor the confirmation
                // is posted.
                if (string.IsNullOrWhiteSpace(skuCode))
                    throw new System.Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");

                GoodsNoUniqueItem item = new GoodsNoUniqueItem();
                item.item_code = DataConverter.ToString(row["GYItem_code"]);
                // For the "无色码" literal, sku_code is left unset and only item_code is sent for the
                // line.
                if (skuCode != "无色码")
                    item.sku_code = skuCode;
                item.qty = DataConverter.ToInt(row["Quantity"]).ToString();
                item.price = DataConverter.ToDecimal(row["Price"]).ToString();
                item.note = DataConverter.ToString(row["Remark"]);
                items.Add(item);
            }

            returnRequest.detail_list = items.ToArray();

            #endregion

            var res = RequestUtility.PostGetJson<GyJsonResult>(returnRequest);
            if (res.success)
            {
                result.code = res.code;
                result.IsSuccess = true;
                result.errorDesc = "操作成功";

                //---------3s后确认出库开始
                Thread t = new Thread(() =>
                {
                    Thread.Sleep(3000);
                    // Errors from the confirmation are reported in the result returned by Upload.
                    try
                    {
                        PurchaseReturnOutRequest req = new PurchaseReturnOutRequest();
                        req.BranchId = returnRequest.BranchId;
                        // The confirmation is keyed by the code from the first reply. It is read
                        // from result, which was set before the thread started.
                        req.code = result.code;
                        var res2 = RequestUtility.PostGetJson<GyJsonResult>(req);
                        // A failed confirmation overwrites the success flag and message, but code
                        // keeps the value from the return request.
                        if (!res2.success)
                        {
                            result.IsSuccess = false;
                            result.errorDesc = res2.errorDesc;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // An exception left unhandled on the worker thread would not surface
                        // through Join, so it is caught here and its message becomes the error
                        // text.
                        result.IsSuccess = false;
                        result.errorDesc = ex.Message;
                    }
                });
                // The thread is started and joined, so Upload waits for the confirmation.
                t.Start();
                // Because of the Sleep, every successful upload takes at least three seconds plus
                // the second round trip.
                t.Join();
                //---------3s后确认出库结束
            }
            else
            {
                // If the return request fails, no confirmation is attempted.
                result.code = res.code;
                result.IsSuccess = false;
                result.errorDesc = res.errorDesc;
            }

            return result;
        }
    }
}
