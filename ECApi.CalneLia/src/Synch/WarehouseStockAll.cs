/*
 * Uploads a full stock count for one warehouse, splitting large bills into several count requests.
 * Upload checks the main table and turns each detail row into a GoodsNoPriceItem with an item
 * code, an optional SKU code and an integer quantity, gathering them all in one list. A loop then
 * posts the list in batches of at most 500 lines. Each batch is a fresh StockCountRequest with the
 * same bill, warehouse, note and company. The batch replies are folded into one result. Download
 * is not supported.
 */
using ECApi.Base;
using System;
using System.Collections.Generic;
using ComradeSoft.SqlClient;
using System.Linq;
using System.Data;
using ECApi.CalneLia.Entities;
using ECApi.CalneLia.Entities.Request;
using ECApi.CalneLia.Utilities;
using ECApi.CalneLia.Entities.Request.Stock;
using Newtonsoft.Json;
using ECApi.CalneLia.Entities.Response.Trade;
using ComradeSoft.Common;
using ECApi.CalneLia.Entities.Response.Stock;

namespace ECApi.CalneLia.Synch
{
   public class WarehouseStockAll : ISynch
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

            var mainData = mainTable.Rows[0];

            StockCountRequest gyWHInvCountReq = new StockCountRequest();

            gyWHInvCountReq.BillId = synchRequest.BillId;

            gyWHInvCountReq.warehouse_code = DataConverter.ToString(mainData["gyWareCode"]);//管易仓库编码
            // The note joins the bill number and a fixed label with a semicolon.
            gyWHInvCountReq.note = synchRequest.BillId + ";远拓全量盘点";
            // The company comes from the main row's BranchId column, with 0 passed as the
            // converter's fallback; assigning it also fills the request's keys.
            gyWHInvCountReq.BranchId = DataConverter.ToLong(mainData["BranchId"], 0);
            List<GoodsNoPriceItem> detailItems = new List<GoodsNoPriceItem>();

            for (int i = 0; i < goodsDetailTable.Rows.Count; i++)
            {
                DataRow d = goodsDetailTable.Rows[i];
                string skuCode = DataConverter.ToString(d["SkuCode"]);
                string barCode = DataConverter.ToString(d["BarCode"]);
                string goodsNo = DataConverter.ToString(d["GoodsNo"]);

                // A blank SkuCode stops the upload before any batch is posted, because every row
                // is read before the loop below starts.
                if (string.IsNullOrWhiteSpace(skuCode))
                    throw new Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");//属性
                GoodsNoPriceItem detailItem = new GoodsNoPriceItem();
                detailItem.item_code = DataConverter.ToString(d["GYItem_code"]);//商品外部Code
                // A SkuCode of 无色码 leaves sku_code unset, so that line is counted by item_code
                // alone.
                if (skuCode != "无色码")
                    detailItem.sku_code = skuCode; //sku外部Code

                detailItem.qty = DataConverter.ToInt(d["Quantity"]);// 明细数量 转成数字
                detailItem.note = "";//明细备注
                detailItems.Add(detailItem);
            }
            gyWHInvCountReq.details = detailItems;

            // Keeps the first failed batch's response, or the last batch's response when all succeed.
            GyJsonResult gyJsonResultinvcount = null;

            // Example: 1203 lines post as batches of 500, 500 and 203, which makes three requests.
            // With no lines, the else branch runs once and posts a single request with an empty
            // list.
            while (true)
            {
                StockCountRequest gyWHInvCountReqChild = new StockCountRequest();
                gyWHInvCountReqChild.BillId = gyWHInvCountReq.BillId;
                gyWHInvCountReqChild.warehouse_code = gyWHInvCountReq.warehouse_code;
                gyWHInvCountReqChild.note = gyWHInvCountReq.note;
                // Each batch copies the parent header, so BranchId is assigned again and the keys
                // are looked up again for every batch.
                gyWHInvCountReqChild.BranchId = gyWHInvCountReq.BranchId;

                gyWHInvCountReqChild.details = new List<GoodsNoPriceItem>();

                // The test is strictly greater than 500, so exactly 500 remaining lines go out as
                // one final batch.
                if (gyWHInvCountReq.details.Count > 500)
                {
                    gyWHInvCountReqChild.details = gyWHInvCountReq.details.Take(500).ToList();
                    //移除上次提交的数据
                    gyWHInvCountReq.details = gyWHInvCountReq.details.Skip(500).ToList();
                }
                else
                {
                    gyWHInvCountReqChild.details = gyWHInvCountReq.details;
                    // Emptying the source list is what lets the check below end the loop.
                    gyWHInvCountReq.details = new List<GoodsNoPriceItem>();
                }

               GyJsonResult batchResult = RequestUtility.PostGetJson<GyJsonResult>(gyWHInvCountReqChild);
               if (gyJsonResultinvcount == null || gyJsonResultinvcount.success)
                   gyJsonResultinvcount = batchResult;

                // The loop always runs at least once, so the result checked after it is never
                // null.
                if (gyWHInvCountReq.details.Count == 0)
                {
                    break;
                }
            }

            if (gyJsonResultinvcount.success)
            {
                synchResult.code = gyJsonResultinvcount.code;
                synchResult.IsSuccess = true;
                synchResult.errorDesc = "操作成功";
            }
            else
            {
                synchResult.code = gyJsonResultinvcount.code;
                synchResult.IsSuccess = false;
                synchResult.errorDesc = gyJsonResultinvcount.errorDesc;
            }
            return synchResult;
            
        }
    }
}
