/*
 * Posts a warehouse shipment as a stock adjustment that takes goods out. Every detail row becomes
 * a GoodsItem with its Quantity negated, and all of them go in one StockAdjustRequest for the
 * warehouse in gyWareCode. A bill that fails CheckMainInfo returns a failed result, a row without
 * SkuCode throws, and the reply's success, code and error text are copied onto the returned
 * SynchResult.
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
    /// 仓库出货
    /// </summary>
    public class WareDelivery : ISynch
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
            var vipAddress = "";
            // The receiver's province, city, district, address, contact and phone are added to the
            // note only when Contact is non-empty. With no contact, the note is just the prefix,
            // BillId, ";" and Remark.
            if (DataConverter.ToString(dr["Contact"])!="")
            {
                vipAddress = "收货地址-省份：" + DataConverter.ToString(dr["State"]) + "城市：" + DataConverter.ToString(dr["City"]) + "区县：" + DataConverter.ToString(dr["District"]) + "地址：" + DataConverter.ToString(dr["Address"]) + "联系人：" + DataConverter.ToString(dr["Contact"]) + "联系电话：" + DataConverter.ToString(dr["Tel"]);
            }
            request.note = "康雷仓库出货：" + synchRequest.BillId + ";" + DataConverter.ToString(dr["Remark"]) + vipAddress;
            request.BranchId = DataConverter.ToLong(dr["BranchId"], 0);
            // The array has one slot per detail row, and each row fills its own slot because no
            // row is skipped. A single missing SkuCode aborts the whole bill before anything is
            // posted.
            var goodsItems = new GoodsItem[goodsDetailData.Rows.Count];
            for (int i = 0; i < goodsDetailData.Rows.Count; i++)
            {
                var goodsDr = goodsDetailData.Rows[i];
                var SkuCode = DataConverter.ToString(goodsDr["SkuCode"]);
                var barCode = DataConverter.ToString(goodsDr["BarCode"]);
                var goodsNo = DataConverter.ToString(goodsDr["GoodsNo"]);
                if (string.IsNullOrWhiteSpace(SkuCode))
                    throw new Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");
                var goodsItem = new GoodsItem();
                goodsItem.item_code = DataConverter.ToString(goodsDr["GYItem_code"]);
                // A SkuCode of "无色码" leaves sku_code unset, so only item_code identifies the item.
                if (SkuCode != "无色码")
                    goodsItem.sku_code = SkuCode;
                // The quantity is negated so the adjustment takes stock out: 3 is sent as "-3".
                goodsItem.qty = (-1 * DataConverter.ToInt(goodsDr["Quantity"])).ToString();
                // price and uniqueCode are sent as empty strings, not left null.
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
