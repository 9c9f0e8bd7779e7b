/*
 * Pushes a bill to the remote system in one of two shapes, chosen by the main row's BillType. It
 * first runs the same main-row and goods checks as the other uploaders. BillType 0 becomes a stock
 * transfer from the warehouse's company code to the customer code. Any other value becomes a sales
 * order addressed from the shop's member record in EcVipData. Both paths copy SkuCode and Quantity
 * from every goods row, post one request through RequestUtility and turn response code 0 into
 * success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ECApi.Base;
using ComradeSoft.Common;
using ECApi.Jst.Entities.Response.Purchase;
using ECApi.Jst.Utilities;
using ECApi.Jst.Entities.Request.Purchase;
using ECApi.Jst.Entities.Request;
using ECApi.Jst.Entities.Response.Order;
using ECApi.Jst.Entities.Request.Order;
using ECApi.Jst.Entities;

namespace ECApi.Jst.Synch
{
    public class CustomerSorting : ISynch
    {

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();
            DataTable masterTable = synchRequest.GetData<DataTable>("MainData");
            string errorDesc = BillVerifyHelper.CheckMainInfo(masterTable, "gyWareCode", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(errorDesc))
            {
                SynchResult res = new SynchResult();
                res.IsSuccess = false;
                res.errorDesc = errorDesc;
                return res;
            }
            DataTable goodsTable = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(goodsTable);

            DataRow dr = masterTable.Rows[0];
            int BillType = DataConverter.ToInt(dr["BillType"]);
            // BillType 0 becomes a transfer between two company codes.
            if (BillType == 0)
            {
                AllocateKcUploadItem allocateItem = new AllocateKcUploadItem();
                allocateItem.so_id = synchRequest.BillId;
                // go_co_id is the part of gyWareCode before the first underscore, so "12_345"
                // gives 12; link_co_id comes from gyCustCode.
                allocateItem.go_co_id = DataConverter.ToInt(DataConverter.ToString(dr["gyWareCode"]).Split('_')[0]);
                allocateItem.link_co_id = DataConverter.ToInt(dr["gyCustCode"]);
                allocateItem.remark = "出货指令单推送;" + synchRequest.BillId + DataConverter.ToString(dr["Remark"]);
                // SortingDate is sent as a date only (yyyy-MM-dd); the order branch below sends
                // the same value with a time part.
                allocateItem.io_date = DataConverter.ToDateNoNull(dr["SortingDate"].ToString()).ToString("yyyy-MM-dd");
                // The transfer carries price 0, and its lines have no prices.
                allocateItem.price = 0;
                allocateItem.items = new List<JstSkuNoPriceItem>();
                for (int i = 0; i < goodsTable.Rows.Count; i++)
                {
                    DataRow goodsRow = goodsTable.Rows[i];
                    JstSkuNoPriceItem item = new JstSkuNoPriceItem();
                    item.sku_id = DataConverter.ToString(goodsRow["SkuCode"]);
                    item.qty = DataConverter.ToInt(goodsRow["Quantity"]);
                    allocateItem.items.Add(item);
                }
                AllocateKcUploadRequest request = new AllocateKcUploadRequest();
                request.BranchId = synchRequest.BranchId;
                request.BillId = synchRequest.BillId;
                request.NoNameData = new List<AllocateKcUploadItem>();
                request.NoNameData.Add(allocateItem);
                AllocateKcUploadResponse response = RequestUtility.PostGetJson<AllocateKcUploadResponse>(request);
                if (response.code == 0)
                {
                    result.IsSuccess = true;
                    // On success, the first returned entry's id and so_id are packed into
                    // result.code, for example "id:88;so_id:S1". With no entries returned, code
                    // stays unset.
                    if (response.datas != null && response.datas.Count > 0)
                    {
                        result.code = "id:" + response.datas[0].id + ";so_id:" + response.datas[0].so_id;
                    }
                    result.errorDesc = "操作成功";
                }
                else
                {
                    result.IsSuccess = false;
                    // On failure, the response's so_id is passed back in result.code alongside the
                    // message.
                    result.code = response.so_id;
                    result.errorDesc = response.msg;
                }
            }
            else
            {
                DataTable vipData = synchRequest.GetData<DataTable>("EcVipData");
                // A missing or empty member table throws an exception instead of returning a
                // failed result.
                if (vipData == null || vipData.Rows.Count == 0)
                    throw new Exception("找不到店铺对应会员信息");
                DataRow drvip = vipData.Rows[0];
                OrdersUploadItem oItem = new OrdersUploadItem();
                oItem.so_id = synchRequest.BillId;
                oItem.shop_id = DataConverter.ToInt(dr["gyCustCode"]);
                // order_date, send_date and shop_modified all receive the same SortingDate,
                // formatted with time.
                oItem.order_date = DataConverter.ToDateNoNull(dr["SortingDate"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                oItem.send_date = DataConverter.ToDateNoNull(dr["SortingDate"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                oItem.shop_modified = DataConverter.ToDateNoNull(dr["SortingDate"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                oItem.shop_status = "WAIT_SELLER_SEND_GOODS";
                oItem.remark = "出货指令单推送" + synchRequest.BillId + "，" + DataConverter.ToString(dr["Remark"]);
                oItem.freight = 0;
                // pay_amount starts at 0 and is built up from the line amounts in the loop below.
                oItem.pay_amount = 0;
                oItem.seller_flag = 1;
                oItem.tag = 1;
                // Buyer and receiver fields come from the first member row; the mobile column
                // fills both phone and mobile.
                oItem.shop_buyer_id = DataConverter.ToString(drvip["GYVipCode"]);
                oItem.receiver_state = DataConverter.ToString(drvip["GYReceiver_state"]);
                oItem.receiver_city = DataConverter.ToString(drvip["GYReceiver_city"]);
                oItem.receiver_district = DataConverter.ToString(drvip["GYReceiver_district"]);
                oItem.receiver_phone = DataConverter.ToString(drvip["GYReceiver_mobile"]);
                oItem.receiver_mobile = DataConverter.ToString(drvip["GYReceiver_mobile"]);
                oItem.receiver_address = DataConverter.ToString(drvip["GYReceiver_address"]);
                oItem.receiver_name = DataConverter.ToString(drvip["GYVipName"]);
                for (int i = 0; i < goodsTable.Rows.Count; i++)
                {
                    DataRow goodsRow = goodsTable.Rows[i];
                    OrdersUploadSkuItem item = new OrdersUploadSkuItem();
                    item.sku_id = DataConverter.ToString(goodsRow["SkuCode"]);
                    item.qty = DataConverter.ToInt(goodsRow["Quantity"]);
                    item.base_price = DataConverter.ToDecimal(goodsRow["Price"]);
                    item.name = DataConverter.ToString(goodsRow["GYItem_name"]);
                    // Each line's amount is qty times Price, for example 3 × 12.50 = 37.50, and it
                    // is added to the order's pay_amount.
                    item.amount = item.qty * item.base_price;
                    // Line ids append the 1-based row position padded to five digits, so bill "S1"
                    // at row 0 gives "S100001". Positions above 99999 make the suffix longer.
                    item.outer_oi_id = synchRequest.BillId + (i + 1).ToString().PadLeft(5, '0');
                    item.shop_sku_id = item.sku_id;
                    oItem.items.Add(item);
                    oItem.pay_amount += item.amount;
                }
                oItem.pay = new OrdersUploadPayItem();
                oItem.pay.outer_pay_id = synchRequest.BillId;
                // pay_date uses DateTime.ToString() with no pattern, so its text follows the
                // current culture and shows a midnight time.
                oItem.pay.pay_date = DateTime.Now.Date.ToString();
                oItem.pay.payment = "现金";
                oItem.pay.seller_account = oItem.shop_id.ToString();
                oItem.pay.buyer_account = oItem.shop_buyer_id;
                // The payment amount equals the summed line amounts, so the pay total and the
                // order total match.
                oItem.pay.amount = oItem.pay_amount;
                JushuitanOrdersUploadRequest request = new JushuitanOrdersUploadRequest();
                // This branch takes BranchId from the main row, whereas the transfer branch uses
                // synchRequest.BranchId.
                request.BranchId = DataConverter.ToInt(dr["BranchId"]);
                request.NoNameData.Add(oItem);
                request.BillId = synchRequest.BillId;
                // The order upload response is read only as ApiResult: code, msg and so_id.
                ApiResult response = RequestUtility.PostGetJson<ApiResult>(request);
                if (response.code == 0)
                {
                    result.IsSuccess = true;
                    result.errorDesc = "操作成功";
                }
                else
                {
                    result.IsSuccess = false;
                    result.code = response.so_id;
                    result.errorDesc = response.msg;
                }
            }
            return result;
        }

        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }
    }
}
