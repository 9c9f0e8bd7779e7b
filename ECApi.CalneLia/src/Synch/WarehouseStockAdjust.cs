/*
 * Pushes a warehouse stock adjustment. The main row must pass CheckMainInfo with gyWareCode and
 * the detail rows must pass CheckGoodsInfo, then each row becomes a GoodsItem in one
 * StockAdjustRequest. The request has the same shape as the warehouse shipment upload, but each
 * quantity keeps its sign and no address is added to the note. The reply's success, code and error
 * text are copied onto the returned SynchResult.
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
    /// 仓库库存调整
    /// </summary>
    public class WarehouseStockAdjust : ISynch
    {
        /// <summary>
        /// Every call throws NotSupportedException, because this sync only uploads.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }


        public SynchResult Upload(SynchUpload synchRequest)
        {
            var result = new SynchResult();
            var mainTable = synchRequest.GetData<DataTable>("MainData");
            // gyWareCode is passed where the trade uploads pass gyCustCode. A non-blank message
            // becomes a failed result instead of an exception.
            var message = BillVerifyHelper.CheckMainInfo(mainTable, "gyWareCode", "", "BillSource");
            if (!string.IsNullOrWhiteSpace(message))
            {
                var checkResult = new SynchResult();
                checkResult.IsSuccess = false;
                checkResult.errorDesc = message;
                return checkResult;
            }
            var goodsDetailData = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(goodsDetailData);
          
            var dr = mainTable.Rows[0];
            var request = new StockAdjustRequest();
            request.BillId = synchRequest.BillId;
            request.warehouse_code = DataConverter.ToString(dr["gyWareCode"]);
            request.note = "康雷仓库调整推送：" + synchRequest.BillId + ";" + DataConverter.ToString(dr["Remark"]);
            request.BranchId = DataConverter.ToLong(dr["BranchId"], 0);
            var goodsItems = new GoodsItem[goodsDetailData.Rows.Count];
            for (int i = 0; i < goodsDetailData.Rows.Count; i++)
            {
                var goodsDr = goodsDetailData.Rows[i];
                var SkuCode = DataConverter.ToString(goodsDr["SkuCode"]);
                var barCode = DataConverter.ToString(goodsDr["BarCode"]);
                var goodsNo = DataConverter.ToString(goodsDr["GoodsNo"]);
                // A row without SkuCode throws and aborts the whole bill, so no partial adjustment
                // is posted.
                if (string.IsNullOrWhiteSpace(SkuCode))
                    throw new Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");
                var goodsItem = new GoodsItem();
                goodsItem.item_code = DataConverter.ToString(goodsDr["GYItem_code"]);
                if (SkuCode != "无色码")
                    goodsItem.sku_code = SkuCode; 
                // The quantity keeps its sign, so -2 is sent as "-2", whereas the shipment upload
                // negates every quantity.
                goodsItem.qty = DataConverter.ToInt(goodsDr["Quantity"]).ToString();
                goodsItem.price = "";
                goodsItem.note = DataConverter.ToString(goodsDr["Remark"]);
                goodsItem.uniqueCode = "";
                goodsItems[i] = goodsItem;
            }
            request.detail_list = goodsItems;

            var gyResult = RequestUtility.PostGetJson<GyJsonResult>(request);
            // code is copied whether or not the call succeeded.
            if (gyResult.success)
            {
                result.code = gyResult.code;
                result.IsSuccess = true;
                result.errorDesc = "操作成功";
            }
            else
            {
                result.code = gyResult.code;
                result.IsSuccess = false;
                result.errorDesc = gyResult.errorDesc;
            }
            return result;
        }


    }
}
