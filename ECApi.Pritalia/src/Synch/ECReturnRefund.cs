/*
 * Pushes an online-sale order's cancellation or return to the remote order system. Upload first
 * fetches the remote delivery orders for the bill's TradeId and throws if there are none. When
 * Type is 1 it refuses if any order has shipped, then sends one cancel per order not already at
 * shipping status 9. For any other Type it builds a single return request from the goods details
 * and posts it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ECApi.Base;
using ECApi.Pritalia.Entities.Request.OrderData;
using ComradeSoft.Common;
using ECApi.Pritalia.Utilities;
namespace ECApi.Pritalia.Synch
{
    public class ECReturnRefund : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            if (dtMain == null || dtMain.Rows.Count == 0)
                throw new Exception("找不到单据信息");

            DataRow dr_main = dtMain.Rows[0];

            string TradeId = DataConverter.ToString(dr_main["TradeId"]);
            string ManualNo = DataConverter.ToString(dr_main["ManualNo"]);
            int Type = DataConverter.ToInt(dr_main["Type"]);

            #region 检查发货单数据
            var orderReq = new Entities.Request.OrderData.OrderDetailGetRequest();
            orderReq.BranchId = synchRequest.BranchId;
            orderReq.billId = synchRequest.BillId;
            orderReq.order_sn = TradeId;

            var orderResult = RequestUtility.PostGetJson(orderReq);

            var orderResponse = new Entities.Request.OrderData.OrderDetailGetResponse();
            // The response may hold a list or a single object; a missing or empty list falls back
            // to reading one item.
            orderResponse.orderDetails = orderResult.GetData<List<Entities.Request.OrderData.OrderDetailGetItem>>();
            if (orderResponse.orderDetails == null || orderResponse.orderDetails.Count == 0)
            {
                orderResponse.orderDetails = new List<Entities.Request.OrderData.OrderDetailGetItem>();
                var tmp = orderResult.GetData<Entities.Request.OrderData.OrderDetailGetItem>();
                if (tmp != null)
                {
                    orderResponse.orderDetails.Add(tmp);
                }
            }

            // A trade with no remote delivery order is an error, not a skipped bill.
            if (orderResponse.orderDetails == null || orderResponse.orderDetails.Count == 0)
                throw new Exception("网售订单未上传：" + TradeId);

            #endregion

            if (Type == 1)
            {
                #region 售中作废
                foreach (var item in orderResponse.orderDetails)
                {
                    // Status 9 orders are skipped in both loops: with statuses [9, 9] no cancel is
                    // sent, and with [9, 7] the whole call throws.
                    if (item.shipping_status == 9)
                    {
                        continue;
                    }
                    // This check runs over all orders before any cancel is sent, so one shipped
                    // order (shipping status 7, or order status 5) stops the call with nothing
                    // cancelled.
                    if (item.shipping_status == 7 || item.order_status == 5)
                    {
                        throw new Exception("订单已发货：" + TradeId + "无法取消");
                    }
                }

                SynchResult result = new SynchResult();
                result.IsSuccess = true;
                var cancelCount = 0;
                // One cancel request goes out per delivery order; result keeps the first failed
                // response, or the last one when every call succeeds.
                foreach (var item in orderResponse.orderDetails)
                {
                    if (item.shipping_status == 9)
                    {
                        continue;
                    }
                    cancelCount++;
                    var orderCancelReq = new Entities.Request.OrderData.OrderCancelDeliveryRequest();
                    orderCancelReq.order_sn = item.e3_order_sn;
                    orderCancelReq.BranchId = synchRequest.BranchId;
                    orderCancelReq.billId = synchRequest.BillId;
                    orderCancelReq.ly_type = "openshop";
                    orderCancelReq.deal_code = TradeId;
                    var cancelResult = RequestUtility.PostGetJson(orderCancelReq);
                    if (result.IsSuccess)
                    {
                        result = cancelResult;
                    }
                }
                // When every order was already at status 9, the untouched initial result is
                // returned as a success with an all-cancelled message.
                if (cancelCount == 0)
                {
                    result.IsSuccess = true;
                    result.errorDesc = "E3已全部取消";
                }

                return result;
                #endregion
            }
            else
            {
                #region 售后退货
                // The return is booked against the first delivery order unless one matches the
                // bill's ManualNo, which then takes priority.
                string order_sn = orderResponse.orderDetails[0].e3_order_sn;
                foreach (var item in orderResponse.orderDetails)
                {
                    if (item.e3_order_sn == ManualNo)
                    {
                        order_sn = ManualNo;
                        break;
                    }
                }
                // The return warehouse comes from GyReturnUnitCode; the bin code is left empty and
                // return_type is fixed at 1.
                string return_ck_code = DataConverter.ToString(dr_main["GyReturnUnitCode"]);

                OrderReturnAddRequest req = new OrderReturnAddRequest();
                var sellReturnItem = new Entities.Request.OrderData.SellReturnItem();
                sellReturnItem.order_sn = order_sn;
                sellReturnItem.deal_code = TradeId;
                sellReturnItem.return_ck_code = return_ck_code;
                sellReturnItem.return_kw_code = "";
                sellReturnItem.return_type = 1;
                req.BranchId = synchRequest.BranchId;
                req.billId = synchRequest.BillId;

                DataTable dtItem = synchRequest.GetData<DataTable>("GoodsDetailData");
                ECApiUtils.CheckGoodsInfo(dtItem);

                Dictionary<string, string> colMapping = new Dictionary<string, string>();

                colMapping.Add("SkuCode", "sku");
                colMapping.Add("DiscountPrice", "goods_price");
                colMapping.Add("Discount", "discount");
                colMapping.Add("Quantity", "goods_number");
                colMapping.Add("UnitPrice", "market_price");

                sellReturnItem.order_return_goods = dtItem.Comrade_ToListObject<Entities.Request.OrderData.OrderReturnGoodsItem>(colMapping);
                // shop_price mirrors goods_price, which is mapped from DiscountPrice.
                sellReturnItem.order_return_goods.ForEach(p =>
                {
                    p.shop_price = p.goods_price;
                });

                req.ListData = new List<Entities.Request.OrderData.SellReturnItem>();
                req.BranchId = synchRequest.BranchId;
                req.billId = synchRequest.BillId;
                req.ListData.Add(sellReturnItem);

                return RequestUtility.PostGetJson(req);
                #endregion
            }
        }
    }
}
