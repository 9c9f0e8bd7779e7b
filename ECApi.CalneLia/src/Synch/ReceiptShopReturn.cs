/*
 * Records goods returned from a shop as a StockAdjustRequest and maps the remote reply to a
 * SynchResult. It follows the same steps as ReceiptCustomerReturn and differs only in the note
 * prefix: validate, check details, map the first main row, map every detail row, then post once.
 * Download throws NotSupportedException.
 */
using System.Data;

using ComradeSoft.Common;

using ECApi.Base;
using ECApi.CalneLia.Entities;
using ECApi.CalneLia.Entities.Request;
using ECApi.CalneLia.Entities.Request.Stock;
using ECApi.CalneLia.Utilities;

namespace ECApi.CalneLia.Synch
{
    public class ReceiptShopReturn : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new System.NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            //初始化
            SynchResult result = new SynchResult();

            //取出主数据与明细数据
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");

            #region 主数据校验

            //校验主数据
            string errorMsg = BillVerifyHelper.CheckMainInfo(dtMain, "gyWareCode", "", "BillSource");
            // A validation failure returns early with a new result whose IsSuccess is false, and
            // code is left unset.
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

            // Only the first main row supplies header fields.
            DataRow dr = dtMain.Rows[0];

            #region 主数据
            StockAdjustRequest request = new StockAdjustRequest();
            request.BillId = synchRequest.BillId;
            request.warehouse_code = DataConverter.ToString(dr["gyWareCode"]);
            // The note is the fixed prefix, which ends in a colon, then the BillId, a semicolon
            // and the Remark.
            request.note = "康雷收店铺退货:" + synchRequest.BillId + ";" + DataConverter.ToString(dr["Remark"]);
            // 0 is passed to ToLong as the default for BranchId.
            request.BranchId = DataConverter.ToLong(dr["BranchId"], 0);
            #endregion

            #region 子数据

            GoodsItem[] items = new GoodsItem[dtDetail.Rows.Count];
            for (int i = 0; i < dtDetail.Rows.Count; i++)
            {
                var row = dtDetail.Rows[i];
                string skuCode = DataConverter.ToString(row["SkuCode"]);
                string barCode = DataConverter.ToString(row["BarCode"]);
                string goodsNo = DataConverter.ToString(row["GoodsNo"]);

                // A blank SkuCode throws with the goods number and barcode in the message,
                // stopping the upload before the post.
                if (string.IsNullOrWhiteSpace(skuCode))
                    throw new System.Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");

                GoodsItem item = new GoodsItem();
                item.item_code = DataConverter.ToString(row["GYItem_code"]);
                // When SkuCode is the "无色码" literal, only item_code is sent and sku_code stays
                // unset.
                if (skuCode != "无色码")
                    item.sku_code = skuCode;
                item.qty = DataConverter.ToInt(row["Quantity"]).ToString();
                // No price is read for a shop return, so price and uniqueCode go out as empty
                // strings.
                item.price = "";
                item.note = DataConverter.ToString(row["Remark"]);
                item.uniqueCode = "";
                items[i] = item;
            }

            request.detail_list = items;
            #endregion

            // Success gives a fixed message and failure carries the remote errorDesc, while code
            // is copied either way.
            var res = RequestUtility.PostGetJson<GyJsonResult>(request);

            if (res.success)
            {
                result.code = res.code;
                result.IsSuccess = true;
                result.errorDesc = "操作成功";
            }
            else
            {
                result.code = res.code;
                result.IsSuccess = false;
                result.errorDesc = res.errorDesc;
            }

            return result;
        }
    }
}
