/*
 * Uploads an online sales order built from the first main row and its goods rows, then records the
 * remote order id locally. Upload validates the main row and turns each goods row into an order
 * line. Each line's quantity and refund fields depend on the returned quantity and the return
 * state. The line amounts are summed into pay_amount and the payment, and one order is posted.
 * When the response succeeds and carries data, UpdateXsCode writes the first returned o_id into
 * ECTradeDetail for the bill.
 */
using ECApi.Base;
using ECApi.Jst.Entities.Request;
using ECApi.Jst.Entities.Request.Order;
using ECApi.Jst.Entities.Response.Order;
using ECApi.Jst.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Jst.Entities;

namespace ECApi.Jst.Synch
{
    public class TradeOrders : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }
        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();
            DataTable masterTable = synchRequest.GetData<DataTable>("MainData");
            string errorDesc = BillVerifyHelper.CheckMainInfo(masterTable, "", "gyCustCode", "BillSource");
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
            OrdersUploadItem item = new OrdersUploadItem();
            item.so_id = synchRequest.BillId;
            item.shop_id = DataConverter.ToInt(dr["gyCustCode"]);
            // TradeTime is sent as a date only, and send_date and shop_modified reuse that same
            // string.
            item.order_date = DataConverter.ToDateNoNull(dr["TradeTime"].ToString()).ToString("yyyy-MM-dd");
            item.send_date = item.order_date;
            item.shop_modified = item.order_date;
            item.shop_status = "WAIT_SELLER_SEND_GOODS";
            item.shop_buyer_id = DataConverter.ToString(dr["VipNo"]);
            item.receiver_state = DataConverter.ToString(dr["ReceiverState"]);
            item.receiver_city = DataConverter.ToString(dr["ReceiverCity"]);
            item.receiver_district = DataConverter.ToString(dr["ReceiverDistrict"]);
            item.receiver_address = DataConverter.ToString(dr["Address"]);
            item.receiver_name = DataConverter.ToString(dr["ReceiverName"]);
            item.receiver_phone = DataConverter.ToString(dr["ReceiverPhone"]);
            // ReceiverPhone fills both phone and mobile.
            item.receiver_mobile = item.receiver_phone;
            item.pay_amount = DataConverter.ToDecimal(dr["TotalAmount"]);
            item.freight = DataConverter.ToDecimal(dr["PostFee"]);
            item.remark = "网售订单" + synchRequest.BillId + ";" + DataConverter.ToString(dr["SellerRemark"]);
            item.seller_flag = 1;
            item.tag = 1;
            // pay_amount is set to 0 here, replacing TotalAmount, so the value sent is the sum of
            // the line amounts from the loop.
            item.pay_amount = 0;
            item.items = new List<OrdersUploadSkuItem>();
            for (int i = 0; i < goodsTable.Rows.Count; i++)
            {
                DataRow goodsRow = goodsTable.Rows[i];
                string dId = DataConverter.ToString(goodsRow["dId"]);
                int Quantity = DataConverter.ToInt(goodsRow["Quantity"]);
                int rQuantity = DataConverter.ToInt(goodsRow["rQuantity"]);
                // Rows where more was returned than ordered are left out of the order entirely.
                if (Quantity < rQuantity)
                {
                    continue;
                }
                OrdersUploadSkuItem oItem = new OrdersUploadSkuItem();
                // Line ids append the row's dId padded to five digits, so bill "T1" with dId "7"
                // gives "T100007".
                oItem.outer_oi_id = item.so_id + dId.PadLeft(5, '0');
                oItem.sku_id = DataConverter.ToString(goodsRow["SkuCode"]);
                oItem.base_price = DataConverter.ToDecimal(goodsRow["DiscountPrice"]);
                oItem.name = DataConverter.ToString(goodsRow["GYItem_name"]);
                oItem.shop_sku_id = oItem.sku_id;
                int rState = DataConverter.ToInt(goodsRow["rState"]);
                // rState 1 and 2 keep the full quantity and send the returned count as refund_qty,
                // with status success or waiting. Any other state sends only the net quantity. For
                // example, with Quantity 5 and rQuantity 2, states 1 and 2 send qty 5 with
                // refund_qty 2, and other states send qty 3.
                if (rState == 1)
                {
                    oItem.refund_qty = rQuantity;
                    oItem.refund_status = "success";
                }
                else if (rState == 2)
                {
                    oItem.refund_qty = rQuantity;
                    oItem.refund_status = "waiting";
                }
                else
                {
                    Quantity -= rQuantity;
                }
                oItem.qty = Quantity;
                // The amount uses the discounted price times the sent qty. At a price of 10.00,
                // states 1 and 2 give 5 × 10.00 = 50.00, and other states give 3 × 10.00 = 30.00.
                oItem.amount = oItem.base_price * oItem.qty;
                item.pay_amount += oItem.amount;
                item.items.Add(oItem);
            }
            item.pay = new OrdersUploadPayItem();
            item.pay.outer_pay_id = item.so_id;
            // pay_date is today at midnight, so its time part is always 00:00:00.
            item.pay.pay_date = DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss");
            item.pay.payment = "现金";
            item.pay.seller_account = item.shop_id.ToString();
            item.pay.buyer_account = item.shop_buyer_id;
            item.pay.amount = item.pay_amount;
            JushuitanOrdersUploadRequest request = new JushuitanOrdersUploadRequest();
            request.BranchId = synchRequest.BranchId;
            request.BillId = synchRequest.BillId;
            request.NoNameData = new List<OrdersUploadItem>();
            request.NoNameData.Add(item);
            OrdersUploadResponse response = RequestUtility.PostGetJson<OrdersUploadResponse>(request);
            if (response.code == 0)
            {
                result.IsSuccess = true;
                result.errorDesc = "操作成功";
                // Only the first returned entry's o_id is written back.
                if (response.datas != null && response.datas.Count > 0)
                {
                    UpdateXsCode(response.datas[0].o_id, synchRequest.BillId);
                }
            }
            else
            {
                result.IsSuccess = false;
                result.errorDesc = response.msg;
            }
            return result;

        }
        /// <summary>
        /// Sets xxCode on every ECTradeDetail row whose TradeId equals itemNo (the bill id). It
        /// runs a parameterized update inside the SQLHelper.TryOpen callback.
        /// </summary>
        private void UpdateXsCode(string xxcode, string itemNo)
        {
            StringBuilder sbStr = new StringBuilder();
            new SQLHelper().TryOpen(sqlHelper =>
            {
                // Clearing the builder first keeps the SQL text to this one statement each time
                // the callback runs.
                sbStr.Length = 0;
                sbStr.AppendLine("UPDATE ECTradeDetail SET xxCode = @xxCode");
                sbStr.AppendLine("WHERE TradeId = @TradeId");
                sqlHelper.ExecuteNonQuery(sbStr.ToString(), new
                {
                    xxCode = xxcode,
                    TradeId = itemNo
                });
            });
        }
    }
}
