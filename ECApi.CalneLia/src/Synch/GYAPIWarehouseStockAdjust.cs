/*
 * Sends one warehouse stock-adjust request built from a bill's main row and goods rows, and maps
 * the reply into a SynchResult. The main row must pass CheckMainInfo with a warehouse code rather
 * than a customer code. Each detail row becomes one adjust line, and a row without a SKU code
 * aborts with an exception before anything is posted. Download is not supported.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.CalneLia.Entities;
using ECApi.CalneLia.Entities.Request;
using ECApi.CalneLia.Entities.Request.Stock;
using ECApi.CalneLia.Utilities;
using System;
using System.Data;

namespace ECApi.CalneLia.Synch
{
    /// <summary>
    /// 仓库库存同步
    /// </summary>
    public class GYAPIWarehouseStockAdjust : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            // Requires gyWareCode and passes an empty customer-code column name, unlike the order
            // and return pushes.
            string checkResult = BillVerifyHelper.CheckMainInfo(dtMain, "gyWareCode", "", "BillSource");
            if (!string.IsNullOrWhiteSpace(checkResult))
            {
                SynchResult r = new SynchResult() { IsSuccess = false, errorDesc = checkResult };
                return r;
            }

            DataTable dtGoodsDetail = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(dtGoodsDetail);
            DataRow dr = dtMain.Rows[0];
            StockAdjustRequest request = new StockAdjustRequest();
            request.BillId = synchRequest.BillId;
            request.warehouse_code = dr["gyWareCode"].ToString();
            request.note = "康雷仓库库存同步 推送：" + synchRequest.BillId + ";" + dr["Remark"].ToString();
            request.BranchId = dr["BranchId"].ToLong();
            // The array is sized to the row count; every slot is filled, or the loop throws before
            // the post.
            GoodsItem[] list = new GoodsItem[dtGoodsDetail.Rows.Count];
            for (int i = 0; i < dtGoodsDetail.Rows.Count; i++)
            {
                DataRow drDetail = dtGoodsDetail.Rows[i];
                string skuCode = drDetail["SkuCode"].ToString();
                string barCode = drDetail["BarCode"].ToString();
                string goodsNo = drDetail["GoodsNo"].ToString();
                if (string.IsNullOrWhiteSpace(skuCode))
                    throw new Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");
                GoodsItem item = new GoodsItem();
                item.item_code = drDetail["GYItem_code"].ToString();
                // The 无色码 marker leaves sku_code unset, so only item_code is sent.
                if (skuCode != "无色码") item.sku_code = skuCode;
                // Quantity is sent as an integer string, while price and uniqueCode are sent as
                // empty strings.
                item.qty = drDetail["Quantity"].ToInt().ToString();
                item.price = "";
                item.note = drDetail["Remark"].ToString();
                item.uniqueCode = "";
                list[i] = item;
            }
            request.detail_list = list;
            // A single post. The reply's code is kept either way, and only a failure keeps the
            // remote error text.
            GyJsonResult jsonResult = RequestUtility.PostGetJson<GyJsonResult>(request);
            if (jsonResult.success)
            {
                result.code = jsonResult.code;
                result.IsSuccess = true;
                result.errorDesc = "操作成功";
            }
            else
            {
                result.code = jsonResult.code;
                result.IsSuccess = false;
                result.errorDesc = jsonResult.errorDesc;
            }

            return result;
        }
    }
}
