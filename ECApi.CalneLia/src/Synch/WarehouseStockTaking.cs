/*
 * Uploads a stock-taking bill as a single stock count request for one warehouse. Upload checks the
 * main table and turns each detail row into a GoodsNoPriceItem with an item code, an optional SKU
 * code, an integer quantity and the row's Remark. It then posts them all at once. Unlike the
 * full-count upload, the lines are not split into batches of 500. The reply's success, code and
 * error text fill the result, and Download is not supported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ECApi.CalneLia.Entities;
using ECApi.CalneLia.Entities.Request;
using ECApi.CalneLia.Entities.Request.Stock;
using ECApi.CalneLia.Utilities;
using ComradeSoft.Common;
using ECApi.Base;
using ComradeSoft.SqlClient;

namespace ECApi.CalneLia.Synch
{
   public class WarehouseStockTaking : ISynch
    {
        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="synchDownload"></param>
        /// <returns></returns>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 上载
        /// </summary>
        /// <param name="synchRequest"></param>
        /// <returns></returns>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult synchResult = new SynchResult();
            //单据主表信息
            DataTable mainTable = synchRequest.GetData<DataTable>("MainData");

            //验证单据主表信息，返回错误信息
            string checkHandleResult = BillVerifyHelper.CheckMainInfo(mainTable, "gyWareCode", "", "BillSource");
            // A non-blank check message ends the upload with that message, and no request is sent.
            if (!string.IsNullOrWhiteSpace(checkHandleResult))
            {
                SynchResult errorResult = new SynchResult();
                errorResult.IsSuccess = false;
                errorResult.errorDesc = checkHandleResult;
                return errorResult;
            }

            //单据明细表信息
            DataTable goodsDetailTable = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(goodsDetailTable);

            // Rows[0] throws if the main table is empty; only the first row is read.
            var mainData = mainTable.Rows[0];


            StockCountRequest gyWHInvCountReq = new StockCountRequest();

            gyWHInvCountReq.BillId = synchRequest.BillId;

            gyWHInvCountReq.warehouse_code = DataConverter.ToString(mainData["gyWareCode"]);//管易仓库编码
            // The note combines a fixed label, the bill number and the main row's Remark.
            gyWHInvCountReq.note = "远拓仓库盘点单：" + synchRequest.BillId + ";" + DataConverter.ToString(mainData["Remark"]);
            // The company comes from the main row's BranchId, with 0 as the fallback; assigning it
            // fills the request keys.
            gyWHInvCountReq.BranchId = DataConverter.ToLong(mainData["BranchId"], 0);
            List<GoodsNoPriceItem> detailItems = new List<GoodsNoPriceItem>();

            for (int i = 0; i < goodsDetailTable.Rows.Count; i++)
            {
                DataRow d = goodsDetailTable.Rows[i];
                string skuCode = DataConverter.ToString(d["SkuCode"]);
                string barCode = DataConverter.ToString(d["BarCode"]);
                string goodsNo = DataConverter.ToString(d["GoodsNo"]);

                // A blank SkuCode throws before anything is posted, because the request is only
                // sent after the loop.
                if (string.IsNullOrWhiteSpace(skuCode))
                    throw new Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");//属性
                GoodsNoPriceItem detailItem = new GoodsNoPriceItem();
                detailItem.item_code = DataConverter.ToString(d["GYItem_code"]);//商品外部Code
                // A SkuCode of 无色码 leaves sku_code unset, so the line is counted by item_code
                // alone.
                if (skuCode != "无色码")
                    detailItem.sku_code = skuCode; //sku外部Code

                // The quantity stays an int here, whereas the adjust requests send it as a string.
                detailItem.qty = DataConverter.ToInt(d["Quantity"]);// 明细数量 转成数字
                detailItem.note = DataConverter.ToString(d["Remark"]);
                detailItems.Add(detailItem);
            }
            gyWHInvCountReq.details = detailItems;//条码

            // Every line goes out in this one request.
            GyJsonResult gyJsonResult = RequestUtility.PostGetJson<GyJsonResult>(gyWHInvCountReq);

            if (gyJsonResult.success)
            {
                synchResult.code = gyJsonResult.code;
                synchResult.IsSuccess = true;
                synchResult.errorDesc = "操作成功";
            }
            else
            {
                synchResult.code = gyJsonResult.code;
                synchResult.IsSuccess = false;
                synchResult.errorDesc = gyJsonResult.errorDesc;
            }
            return synchResult;
        }
    }
}
