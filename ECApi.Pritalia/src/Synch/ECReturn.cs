/*
 * Handles an e-commerce return bill against E3 orders looked up by TradeId. Upload first fetches
 * the order details for that trade, accepting either a list or a single item from the response,
 * and throws if none come back. When Type is 1, it cancels every order not already at shipping
 * status 9, refusing the whole request if any is shipped. For any other Type, it posts one full
 * return for a single order chosen by ManualNo, with goods lines from GoodsDetailData. Download
 * throws NotSupportedException.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.Pritalia.Entities.Request.OrderData;
using ECApi.Pritalia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;

namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// E3单退货申请
    /// </summary>
    public class ECReturn : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }
        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            // No BillVerifyHelper check runs here; a missing or empty main table throws instead of
            // returning a failed result.
            if (dtMain == null || dtMain.Rows.Count == 0)
                throw new Exception("找不到单据信息");
            DataRow dr = dtMain.Rows[0];
            string TradeId = DataConverter.ToString(dr["TradeId"]);
            string ManualNo= DataConverter.ToString(dr["ManualNo"]);
            int Type = DataConverter.ToInt(dr["Type"]);

            var orderDetailGetRequest = new OrderDetailGetRequest();
            orderDetailGetRequest.BranchId = synchRequest.BranchId;
            orderDetailGetRequest.billId = synchRequest.BillId;
            orderDetailGetRequest.order_sn = TradeId;
            SynchResult detailResult = RequestUtility.PostGetJson(orderDetailGetRequest);
            var orderResponse = new OrderDetailGetResponse();
            // The list form of the detail response is tried first; if it yields nothing, the
            // single-object form is read and wrapped into a one-item list.
            orderResponse.orderDetails = detailResult.GetData<List<OrderDetailGetItem>>();
            if(orderResponse.orderDetails==null || orderResponse.orderDetails.Count==0)
            {
                orderResponse.orderDetails = new List<OrderDetailGetItem>();
                var singleDetail = detailResult.GetData<OrderDetailGetItem>();
                if (singleDetail != null) orderResponse.orderDetails.Add(singleDetail);
            }

            // With still no details, the upload throws an exception naming the TradeId as an
            // online order that was not uploaded.
            if (orderResponse.orderDetails == null||orderResponse.orderDetails.Count==0)
                throw new Exception("网售订单未上传：" + TradeId);

            //退货预
            if (Type == 1)
            {
                // Every order is checked before any cancel is sent. Status 9 is passed over, and
                // shipping status 7 or order status 5 aborts the whole request, so no partial
                // cancellation goes out.
                foreach (var it in orderResponse.orderDetails)
                {
                    if (it.shipping_status == 9)
                    { }
                    else if (it.shipping_status == 7 || it.order_status == 5)
                        throw new Exception("订单已发货：" + TradeId + "无法取消");
                }
                //全部取消
                var resRet = new SynchResult();
                resRet.IsSuccess = true;
                int cancelCount = 0;
                // Orders with shipping_status 9 are left out. resRet keeps the first failed cancel
                // call, or else the result of the last one.
                foreach (var it in orderResponse.orderDetails)
                {
                    if (it.shipping_status == 9)
                    { }
                    else
                    {
                        cancelCount++;
                        //单个取消并记录结果
                        var orderReq = new OrderCancelDeliveryRequest();
                        // Each cancel targets the detail's own e3_order_sn, with ly_type openshop
                        // and the trade id as deal_code.
                        orderReq.order_sn = it.e3_order_sn;
                        orderReq.BranchId = synchRequest.BranchId;
                        orderReq.billId = synchRequest.BillId;
                        orderReq.ly_type = "openshop";
                        orderReq.deal_code = TradeId;
                        var oneRet = RequestUtility.PostGetJson(orderReq);
                        if (resRet.IsSuccess) resRet = oneRet;
                    }
                }
                // With details at statuses 9 and 9, no call is made and cancelCount stays 0.
                // resRet is then still the initial success object, and it gets a description
                // saying E3 has cancelled everything.
                if (cancelCount == 0)
                {
                    resRet.IsSuccess = true;
                    resRet.errorDesc = "E3已全部取消";
                }
                return resRet;
            }
            else
            {
                //正货
                //找到对应的订单号
                var order_sn = orderResponse.orderDetails[0].e3_order_sn; //兼容
                foreach (var it in orderResponse.orderDetails)
                {
                    if (it.e3_order_sn == ManualNo)
                    {
                        order_sn = ManualNo;
                        break;
                    }
                }
                // The bill's return unit code becomes return_ck_code; return_kw_code is left empty
                // and return_type is 1.
                var return_ck_code = DataConverter.ToString(dr["GyReturnUnitCode"]);
                var postRequest = new OrderReturnAddRequest();
                //全部退货
                var returnItem = new SellReturnItem();
                returnItem.order_sn=order_sn;
                returnItem.deal_code=TradeId;
                returnItem.return_ck_code=return_ck_code;
                returnItem.return_kw_code="";
                returnItem.return_type=1;
                postRequest.BranchId = synchRequest.BranchId;
                postRequest.billId = synchRequest.BillId;
                DataTable dt = synchRequest.GetData<DataTable>("GoodsDetailData");
                ECApiUtils.CheckGoodsInfo(dt);
                // DiscountPrice fills goods_price, Discount fills discount, Quantity fills
                // goods_number and UnitPrice fills market_price on each return line.
                var dic = new Dictionary<string, string>();
                dic.Add("SkuCode", "sku");
                dic.Add("DiscountPrice", "goods_price");
                dic.Add("Discount", "discount");
                dic.Add("Quantity", "goods_number");
                dic.Add("UnitPrice", "market_price");
                returnItem.order_return_goods = dt.Comrade_ToListObject<OrderReturnGoodsItem>(dic);
                // shop_price has no column of its own, so each line copies it from the mapped
                // goods_price.
                returnItem.order_return_goods.ForEach(p=> { p.shop_price = p.goods_price; });
                postRequest.ListData = new List<SellReturnItem>();
                postRequest.BranchId = synchRequest.BranchId;
                postRequest.billId = synchRequest.BillId;
                postRequest.ListData.Add(returnItem);
                return RequestUtility.PostGetJson(postRequest);
            }
        }
    }
}
