/*
 * Uploads an inbound warehouse bill, choosing between two API requests by a setting read from the
 * GYAPIBillSynch table. Upload checks the main table and looks up the bill name configured for
 * this module. It then builds either a StockAdjustRequest with GoodsItem lines or a
 * StockOtherInRequest with StockOtherGoodsItem lines from the detail rows. Both paths send
 * positive quantities as strings, post the whole bill in one request and map the reply onto the
 * result the same way. Download is not supported.
 */
using System;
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
   public class WarehouseStockIn : ISynch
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
            // A non-blank check message ends the upload with that message, before the database
            // lookup or any request.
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

            // A fixed query with no parameters, keyed on this module's ModularId, so the bill type
            // can be switched in the table rather than in code.
            string sql = "SELECT gyBillName FROM dbo.GYAPIBillSynch WHERE ModularId = 'WarehouseStockIn' AND SynchPlatform = '管易'";
            string gyBillName = new SQLHelper().ExecuteScalar_String(sql, null);

            // Only the exact text 其他入库单 selects the other-in path below; every other value goes to
            // stock adjustment.
            if (gyBillName != "其他入库单")
            {
                StockAdjustRequest gyWHInvCountReq = new StockAdjustRequest();
                gyWHInvCountReq.BillId = synchRequest.BillId;
                gyWHInvCountReq.warehouse_code = DataConverter.ToString(mainData["gyWareCode"]);//管易仓库编码
                // The note combines a fixed label, the bill number and the main row's Remark.
                gyWHInvCountReq.note = "仓库调入单：" + synchRequest.BillId + ";" + DataConverter.ToString(mainData["Remark"]);
                // The company comes from the main row's BranchId, with 0 as the fallback;
                // assigning it fills the request keys.
                gyWHInvCountReq.BranchId = DataConverter.ToLong(mainData["BranchId"], 0);
                // Sized to the detail row count and filled by index, so every slot is set unless a
                // row throws first.
                GoodsItem[] detailCountList = new GoodsItem[goodsDetailTable.Rows.Count];


                for (int i = 0; i < goodsDetailTable.Rows.Count; i++)
                {
                    DataRow d = goodsDetailTable.Rows[i];
                    string skuCode = DataConverter.ToString(d["SkuCode"]);
                    string barCode = DataConverter.ToString(d["BarCode"]);
                    string goodsNo = DataConverter.ToString(d["GoodsNo"]);

                    // A blank SkuCode throws before anything is posted, because the request is
                    // only sent after the loop.
                    if (string.IsNullOrWhiteSpace(skuCode))
                        throw new Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");//属性
                    GoodsItem item = new GoodsItem();
                    item.item_code = DataConverter.ToString(d["GYItem_code"]);//明细外部代码
                    // A SkuCode of 无色码 leaves sku_code unset, so item_code alone identifies the
                    // line.
                    if (skuCode != "无色码")
                        item.sku_code = skuCode;//明细外部商品SKU

                    // The quantity passes through int and is sent as a string, and it stays
                    // positive here, whereas the outbound adjust path negates it. Example: a
                    // Quantity of 5 is sent as "5".
                    item.qty = DataConverter.ToInt(d["Quantity"]).ToString();// 明细数量 转成数字
                    item.note = DataConverter.ToString(d["Remark"]);
                    detailCountList[i] = item;
                }

                gyWHInvCountReq.detail_list = detailCountList;

                // One request carries every line; its reply's success decides the result.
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
            else
            {
                // Other-in path: the same header fields plus wms_bizcode and type, with
                // StockOtherGoodsItem lines.
                StockOtherInRequest gyWHInvCountReq = new StockOtherInRequest();
                gyWHInvCountReq.BillId = synchRequest.BillId;
                gyWHInvCountReq.warehouse_code = DataConverter.ToString(mainData["gyWareCode"]);//管易仓库编码
                gyWHInvCountReq.note = "远拓仓库调入单：" + synchRequest.BillId + ";" + DataConverter.ToString(mainData["Remark"]);
                gyWHInvCountReq.BranchId = DataConverter.ToLong(mainData["BranchId"], 0);
                gyWHInvCountReq.wms_bizcode = synchRequest.BillId;//内部单据编号，唯一
                gyWHInvCountReq.type = "";
                
               StockOtherGoodsItem[] detailinList = new StockOtherGoodsItem[goodsDetailTable.Rows.Count];
                for (int i = 0; i < goodsDetailTable.Rows.Count; i++)
                {
                    DataRow d = goodsDetailTable.Rows[i];
                    string skuCode = DataConverter.ToString(d["SkuCode"]);
                    string barCode = DataConverter.ToString(d["BarCode"]);
                    string goodsNo = DataConverter.ToString(d["GoodsNo"]);

                    if (string.IsNullOrWhiteSpace(skuCode))
                        throw new Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");//属性
                    StockOtherGoodsItem item = new StockOtherGoodsItem();
                    item.item_code = DataConverter.ToString(d["GYItem_code"]);//明细外部代码
                    if (skuCode != "无色码")
                        item.sku_code = skuCode;//明细外部商品SKU

                    item.qty = DataConverter.ToInt(d["Quantity"]).ToString();// 明细数量 转成数字
                    item.note = DataConverter.ToString(d["Remark"]);
                    // Every line gets the same stockDate, taken from the main row's ReceiptDate.
                    item.stockDate = DataConverter.ToDate(mainData["ReceiptDate"]);
                    detailinList[i] = item;
                }

                gyWHInvCountReq.details = detailinList;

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
}
