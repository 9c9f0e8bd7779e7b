/*
 * Builds one sales-order request from a net-sale dispatch bill, posts it, and maps the remote
 * reply into a SynchResult. Upload reads the MainData, GoodsDetailData and optional EcVipData
 * tables from the SynchUpload and validates the main row. It then picks shop and warehouse codes
 * from branch options and row fields, and turns each detail row with outstanding quantity into an
 * order line. Download is not supported. A main table that fails validation comes back as a failed
 * result, while a missing shop, warehouse or SKU code throws an exception.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.CalneLia.Entities;
using ECApi.CalneLia.Entities.Request.Trade;
using ECApi.CalneLia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ECApi.CalneLia.Synch
{
    /// <summary>
    /// 网售发货单推送
    /// </summary>
    public class ECNetSaleSendBill : ISynch
    {
        /// <summary>
        /// Always throws NotSupportedException; this class handles only the upload direction.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            // A non-empty string from CheckMainInfo means the main table failed validation; it is
            // returned as the error text and nothing is posted.
            string checkResult = BillVerifyHelper.CheckMainInfo(dtMain, string.Empty, "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(checkResult))
            {
                SynchResult r = new SynchResult() { IsSuccess = false, errorDesc = checkResult };
                return r;
            }
            DataTable dtGoodsDetail = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(dtGoodsDetail);
            // Keeps only detail rows whose rState is 0. CopyToDataTable throws
            // InvalidOperationException when no row matches, so a bill with no such row ends in
            // that exception rather than in a result.
            dtGoodsDetail = dtGoodsDetail.Select("rState = 0").CopyToDataTable();
            string expressCode = "";

            var dataTable = synchRequest.GetData<DataTable>("EcVipData");
            // Only the first EcVipData row is read; a missing or empty table leaves the express
            // code as an empty string.
            if (null != dataTable && dataTable.Rows.Count > 0)
            {
                var row = dataTable.Rows[0];
                expressCode = row["GYExpress_code"].ToString();
            }

            DataRow dr = dtMain.Rows[0];
            var tradeId = dr["TradeId"].ToString();
            TradeAddRequest request = new TradeAddRequest();
            request.BranchId = dr["BranchId"].ToLong();
            // When the branch option is on, every order goes to the configured member shop code;
            // otherwise the row's gyCustCode is used. A blank code in either case throws below.
            bool useVip = ECApiUtils.GetGyOptionBoolByBranchId("订单同步到会员店铺", request.BranchId);
            string shop_code = ECApiUtils.GetGyOptionByBranchId("会员店铺", request.BranchId);
            if (useVip) request.shop_code = shop_code;
            else request.shop_code = dr["gyCustCode"].ToString();
            if (string.IsNullOrWhiteSpace(request.shop_code)) throw new Exception("找不到对应管易店铺");
            request.order_type_code = "销售订单";
            request.seller_memo = "康雷网售发货单推送:" + synchRequest.BillId + "，网售订单："+ tradeId + ";" + dr["Remark"].ToString();
            request.BillId = synchRequest.BillId;
            request.warehouse_code = dr["gyWareCode"].ToString();
            // gyWareCode takes precedence and gyCWareCode is the fallback; if both are blank the
            // upload throws.
            if (string.IsNullOrWhiteSpace(request.warehouse_code)) request.warehouse_code = dr["gyCWareCode"].ToString();
            if (string.IsNullOrWhiteSpace(request.warehouse_code)) throw new Exception("网售发货单-没设置发货仓库");
            request.vip_code = dr["VipNo"].ToString();
            request.vip_name = dr["ReceiverName"].ToString().RegexChar();
            request.express_code = expressCode;
            // platform_code is the bill id, not the trade id, so the remote order is tied to this
            // dispatch bill.
            request.platform_code = synchRequest.BillId;
            request.receiver_name = request.vip_name.RegexChar();
            request.receiver_mobile = dr["ReceiverPhone"].ToString();
            request.receiver_province = dr["ReceiverState"].ToString();
            request.receiver_city = dr["ReceiverCity"].ToString();
            request.receiver_district = dr["ReceiverDistrict"].ToString();
            request.receiver_address = dr["Address"].ToString();
            request.deal_datetime = dr["SaleSendBillDate"].ToString().ToDateNoNull();
            request.BranchId = dr["BranchId"].ToLong();
            List<Trade_GoodsItem> details = new List<Trade_GoodsItem>();
            for (int i = 0; i < dtGoodsDetail.Rows.Count; i++)
            {
                DataRow drDetail = dtGoodsDetail.Rows[i];
                string dId = drDetail["dId"].ToString();
                int quantity = drDetail["Quantity"].ToInt();
                int rQuantity = drDetail["rQuantity"].ToInt();
                // Only the outstanding quantity is posted: Quantity 5 with rQuantity 2 sends 3,
                // while 2 and 2, or 1 and 2, skip the row. If every row is skipped, the request
                // still goes out with an empty details list.
                if (quantity <= rQuantity) continue;
                quantity -= rQuantity;
                string skuCode = drDetail["SkuCode"].ToString();
                string barCode = drDetail["BarCode"].ToString();
                string goodsNo = drDetail["GoodsNo"].ToString();
                if (string.IsNullOrWhiteSpace(skuCode)) throw new Exception("找不到条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");
                Trade_GoodsItem detailItem = new Trade_GoodsItem();

                // The line id is the bill id followed by dId left-padded with zeros to five
                // characters: bill B1 and dId 37 give B100037. A dId longer than five characters
                // is kept whole.
                detailItem.oid = synchRequest.BillId + dId.PadLeft(5,'0');
                detailItem.item_code = drDetail["GYItem_code"].ToString();
                // The literal 无色码 SKU marker means no sku_code is sent, so item_code alone
                // identifies the goods.
                if (skuCode != "无色码") detailItem.sku_code = skuCode;
                detailItem.qty = quantity.ToString();
                detailItem.price = drDetail["Price"].ToDecimal().ToString();
                details.Add(detailItem);
            }
            request.details = details;
            // A single post. The reply's code is copied in both branches, and only a failure keeps
            // the remote error text.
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
