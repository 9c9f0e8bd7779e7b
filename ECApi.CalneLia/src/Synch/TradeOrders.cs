/*
 * Pushes an online sales bill out as up to two remote orders: a sales order for the ordinary goods
 * and a charge order for the voucher goods. Upload calls TradeUpload and then
 * TradeCompletedUpload. Each one reads the MainData, GoodsDetailData and PayData tables from the
 * same SynchUpload, checks the main row, builds its own request and posts it through
 * RequestUtility.PostGetJson. Rows whose GoodsType is "提货券" can only reach the charge order and
 * all other rows only the sales order, and the voucher value is taken out of the sales order's
 * payments. After each post, UpdateXsCode writes the returned code onto ECTradeDetail, and a
 * successful post moves EcTrade from WAIT_SELLER_SEND_GOODS to SELLER_HAS_PROCESSED.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.CalneLia.Entities;
using ECApi.CalneLia.Entities.Request.Trade;
using ECApi.CalneLia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ECApi.CalneLia.Synch
{
    /// <summary>
    /// 普通订单创建/全链路订单创建
    /// </summary>
    public class TradeOrders : ISynch
    {
        /// <summary>
        /// Every call throws NotSupportedException, because this sync only uploads.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Runs the sales-order upload first, then the voucher charge-order upload. A failed sales
        /// upload stops before the charge order is sent, and a failed charge upload is also
        /// reported as a failure.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            // The result starts as a success, and each failure path below overwrites IsSuccess and
            // errorDesc and returns at once.
            SynchResult result = new SynchResult();
            result.IsSuccess = true;
            result.errorDesc = "操作成功";
            GyJsonResult gyResult = TradeUpload(synchRequest);
            // A null result means the bill had no sales lines to send, so no code is recorded and
            // the charge upload still runs.
            if (gyResult != null)
            {
                if (gyResult.success)
                {
                    result.code = gyResult.code;
                }
                else
                {
                    result.IsSuccess = false;
                    result.errorDesc = gyResult.errorDesc;
                    return result;
                }
            }
            // This runs even when the sales upload returned null, so a bill with only voucher
            // goods sends just the charge order. Exceptions from either upload, such as a blank
            // shop code or SkuCode, propagate out of Upload instead of becoming a failed result.
            gyResult = TradeCompletedUpload(synchRequest);
            if (gyResult != null && !gyResult.success)
            {
                result.IsSuccess = false;
                result.errorDesc = gyResult.errorDesc;
                return result;
            }
            // Joins both remote codes: sales code "S1" and charge code "C1" give "S1,C1". With no
            // sales order the charge code stands alone, and if both uploads return null the result
            // is a success with no code.
            if (gyResult != null)
            {
                if (string.IsNullOrWhiteSpace(result.code))
                    result.code = gyResult.code;
                else
                    result.code = result.code + "," + gyResult.code;
            }
            return result;
        }

        /// <summary>
        /// 电商提货单订单上传：订单类型：销售订单
        /// </summary>
        /// <param name="synchRequest"></param>
        /// <returns></returns>
        public GyJsonResult TradeUpload(SynchUpload synchRequest)
        {
            // A non-blank message from CheckMainInfo is turned into a failed result instead of an
            // exception.
            var mainTable = synchRequest.GetData<DataTable>("MainData");
            var message = BillVerifyHelper.CheckMainInfo(mainTable, "", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(message))
            {
                var gyResult = new GyJsonResult();
                gyResult.success = false;
                gyResult.errorDesc = message;
                return gyResult;
            }
            var goodsDetailData = synchRequest.GetData<DataTable>("GoodsDetailData");
            var payData = synchRequest.GetData<DataTable>("PayData");
            // Only detail rows with rState = 0 are kept. CopyToDataTable throws on an empty row
            // set, so when nothing matches, the table is cleared instead, and the method then
            // returns null further down.
            DataRow[] DrArr = goodsDetailData.Select("rState = 0");
            if (DrArr.Length == 0)
                goodsDetailData.Clear();
            else
                goodsDetailData = DrArr.CopyToDataTable();

            var dr = mainTable.Rows[0];
            var goodsIds = new List<string>();
            var sbStr = new StringBuilder();
            var request = new TradeAddRequest();
            // BranchId is read first because the three branch options below are looked up by it.
            request.BranchId = DataConverter.ToLong(dr["BranchId"], 0);
            var syncToVipShop = ECApiUtils.GetGyOptionBoolByBranchId("订单同步到会员店铺", request.BranchId);
            var paperWarehouseCode = ECApiUtils.GetGyOptionByBranchId("纸质券订单-仓库code", request.BranchId);
            var vipShopCode = ECApiUtils.GetGyOptionByBranchId("会员店铺", request.BranchId);
            // When the branch option routes orders to the member shop, that shop code replaces the
            // row's gyCustCode. Either way, a blank shop code aborts with an exception.
            if (syncToVipShop)
                request.shop_code = vipShopCode;
            else
                request.shop_code = DataConverter.ToString(dr["gyCustCode"]);
            if (string.IsNullOrWhiteSpace(request.shop_code))
                throw new Exception("找不到对应管易店铺");
            request.order_type_code = "Sales";
            request.seller_memo = "康雷网售订单：" + synchRequest.BillId + ";" + DataConverter.ToString(dr["SellerRemark"]);
            request.BillId = synchRequest.BillId;
            request.vip_code = DataConverter.ToString(dr["VipNo"]);
            request.vip_name = Function.RegexChar(DataConverter.ToString(dr["ReceiverName"]));
            // platform_code is the bare BillId here, while the charge order appends "XN", so the
            // two orders carry different platform codes.
            request.platform_code = synchRequest.BillId;
            request.receiver_name = Function.RegexChar(request.vip_name);
            request.receiver_mobile = DataConverter.ToString(dr["ReceiverPhone"]);
            request.receiver_province = DataConverter.ToString(dr["ReceiverState"]);
            request.receiver_city = DataConverter.ToString(dr["ReceiverCity"]);
            request.receiver_district = DataConverter.ToString(dr["ReceiverDistrict"]);
            request.receiver_address = DataConverter.ToString(dr["Address"]);
            request.deal_datetime = DataConverter.ToDateNoNull(dr["TradeTime"].ToString());
            // Replaces the street address with the full concatenation: province "P", city "C",
            // district "D" and address "No.1" become "PCDNo.1".
            request.receiver_address = request.receiver_province + request.receiver_city + request.receiver_district + request.receiver_address;
            request.post_fee = DataConverter.ToDecimal(dr["PostFee"]);
            request.BranchId = DataConverter.ToLong(dr["BranchId"], 0);
            var goodsList = new List<Trade_GoodsItem>();
            var payMoney = 0m;
            var giftPaperMoney = 0m;
            // Takes the smallest non-blank SaleSceneId among the kept rows. Below, it decides
            // whether a paper-voucher warehouse is used.
            var saleSceneId = DataConverter.ToString(goodsDetailData.Compute("MIN(SaleSceneId)", "SaleSceneId<>'' AND SaleSceneId IS NOT NULL"));
            for (int i = 0; i < goodsDetailData.Rows.Count; i++)
            {
                var goodsDr = goodsDetailData.Rows[i];
                var itemDid = DataConverter.ToString(goodsDr["dId"]);
                var quantity = DataConverter.ToInt(goodsDr["Quantity"]);
                var rQuantity = DataConverter.ToInt(goodsDr["rQuantity"]);
                // Quantity is counted net of rQuantity. With 5 ordered and rQuantity 2, a quantity
                // of 3 is sent, and a row whose rQuantity reaches its Quantity is skipped
                // entirely.
                if (quantity <= rQuantity)
                    continue;
                quantity = quantity - rQuantity;
                var SkuCode = DataConverter.ToString(goodsDr["SkuCode"]);
                var goodsId = DataConverter.ToString(goodsDr["GoodsId"]);
                var goodsType = DataConverter.ToString(goodsDr["GoodsType"]);
                var discountPrice = DataConverter.ToDecimal(goodsDr["DiscountPrice"]);
                // Voucher rows add no order line. Their value, quantity times DiscountPrice, is
                // gathered so it can be taken out of the payments.
                if (goodsType == "提货券")
                {
                    giftPaperMoney += quantity * discountPrice;
                }
                else
                {
                    // Ids are collected only for lines that are sent, so UpdateXsCode stamps just
                    // those goods.
                    goodsIds.Add(goodsId);
                    var barCode = DataConverter.ToString(goodsDr["BarCode"]);
                    var goodsNo = DataConverter.ToString(goodsDr["GoodsNo"]);
                    if (string.IsNullOrWhiteSpace(SkuCode))
                        throw new Exception("找不到条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");
                    var goodsItem = new Trade_GoodsItem();
                    goodsItem.item_code = DataConverter.ToString(goodsDr["GYItem_code"]);
                    // A SkuCode of "无色码" leaves sku_code unset, so only item_code identifies the
                    // item.
                    if (SkuCode != "无色码")
                        goodsItem.sku_code = SkuCode;
                    var UnitPrice = DataConverter.ToDecimal(goodsDr["UnitPrice"]);
                    payMoney += quantity * discountPrice;
                    //计算总付款价格
                    goodsItem.oid = synchRequest.BillId + itemDid.PadLeft(5, '0');
                    goodsItem.qty = quantity.ToString();
                    goodsItem.price = discountPrice.ToString();
                    goodsItem.origin_price = UnitPrice.ToString();
                    goodsList.Add(goodsItem);
                }
            }
            // With no sales lines, no sales order is sent. The method returns null rather than a
            // failed result, which lets Upload move on to the charge order.
            if (goodsList == null || goodsList.Count == 0)
                return null;
            request.details = goodsList;

            var warehouseCode = "";
            // warehouse_code is set only for a paper-voucher sale scene. The scene's own warehouse
            // is used when it is non-blank, else the branch's paper-voucher warehouse option. For
            // any other scene, or no scene, it stays unset.
            if (!string.IsNullOrWhiteSpace(saleSceneId))
            {
                if (DataUtility.IsPaperCoupon(saleSceneId, out warehouseCode))
                {
                    if (string.IsNullOrWhiteSpace(warehouseCode))
                        request.warehouse_code = paperWarehouseCode;
                    else
                        request.warehouse_code = warehouseCode;
                }
            }
            request.payments = new List<PaymentItem>();
            for (int i = 0; i < payData.Rows.Count; i++)
            {
                var payDr = payData.Rows[i];
                var PaymentID = DataConverter.ToString(payDr["PaymentID"]);
                var PayMoney = DataConverter.ToDecimal(payDr["PayMoney"]);
                var PaymentItem = new PaymentItem();
                // Every PaymentID other than WeixinPay and GiftCardPay maps to the code "QTZF".
                if (PaymentID == "WeixinPay")
                    PaymentItem.pay_type_code = "weixin";
                else if (PaymentID == "GiftCardPay")
                    PaymentItem.pay_type_code = "giftcard";
                else
                    PaymentItem.pay_type_code = "QTZF";
                //给指定付款方式支付赠品券
                if (giftPaperMoney < PayMoney)
                {
                    PayMoney = PayMoney - giftPaperMoney;
                    giftPaperMoney = 0;
                }
                else
                {
                    giftPaperMoney = giftPaperMoney - PayMoney;
                    PayMoney = 0;
                }
                // A payment reduced to zero is not sent at all.
                if (PayMoney == 0)
                    continue;
                PaymentItem.payment = PayMoney;
                // Every payment takes the main row's PayTime, not a time of its own.
                PaymentItem.paytime = Function.GetTimestamp(DataConverter.ToDateNoNull(dr["PayTime"].ToString()), 1);
                request.payments.Add(PaymentItem);
            }

            var result = RequestUtility.PostGetJson<GyJsonResult>(request);
            // The remote code is written back whenever one is returned, even when success is
            // false. The status update below also needs success.
            if (!string.IsNullOrWhiteSpace(result.code))
                UpdateXsCode(result.code, synchRequest.BillId, goodsIds);

            //update EcTrade status
            var DbHelper = new SQLHelper();
            // Only a trade still in WAIT_SELLER_SEND_GOODS is moved, so a trade in any other
            // status keeps that status.
            if (result.success)
                DbHelper.ExecuteNonQuery("UPDATE dbo.EcTrade SET [Status] = 'SELLER_HAS_PROCESSED' WHERE [Status] = 'WAIT_SELLER_SEND_GOODS' AND TradeId = @TradeId", new { TradeId = synchRequest.BillId });
            return result;
        }

        /// <summary>
        /// Builds and posts the "Charge" order for the bill's voucher lines, with the same checks,
        /// shop choice and write-back as TradeUpload. It returns null when there are no voucher
        /// lines to send.
        /// </summary>
        public GyJsonResult TradeCompletedUpload(SynchUpload synchRequest)
        {
            var mainTable = synchRequest.GetData<DataTable>("MainData");
            var message = BillVerifyHelper.CheckMainInfo(mainTable, "", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(message))
            {
                var gyResult = new GyJsonResult();
                gyResult.success = false;
                gyResult.errorDesc = message;
                return gyResult;
            }
            var goodsDetailData = synchRequest.GetData<DataTable>("GoodsDetailData");
            var payData = synchRequest.GetData<DataTable>("PayData");
            // Unlike in TradeUpload, the whole detail table goes to CheckGoodsInfo before any
            // rState filtering.
            ECApiUtils.CheckGoodsInfo(goodsDetailData);

            var dr = mainTable.Rows[0];
            var goodsIds = new List<string>();
            var sbStr = new StringBuilder();
            var request = new TradeAddCompletedRequest();
            request.BranchId = DataConverter.ToLong(dr["BranchId"], 0);
            var syncToVipShop = ECApiUtils.GetGyOptionBoolByBranchId("订单同步到会员店铺", request.BranchId);
            // The express company and warehouse for charge orders come from branch options.
            // warehouse_code is always this option, unlike the scene-based choice in TradeUpload.
            var expressCode = ECApiUtils.GetGyOptionByBranchId("费用订单-物流公司Code", request.BranchId);
            var warehouseCode = ECApiUtils.GetGyOptionByBranchId("费用订单-仓库code", request.BranchId);
            var vipShopCode = ECApiUtils.GetGyOptionByBranchId("会员店铺", request.BranchId);
            if (syncToVipShop)
                request.shop_code = vipShopCode;
            else
                request.shop_code = DataConverter.ToString(dr["gyCustCode"]);
            if (string.IsNullOrWhiteSpace(request.shop_code))
                throw new Exception("找不到对应管易店铺");
            request.order_type_code = "Charge";
            request.seller_memo = "康雷网售订单：" + synchRequest.BillId + ";" + DataConverter.ToString(dr["SellerRemark"]);
            request.BillId = synchRequest.BillId;
            request.vip_code = DataConverter.ToString(dr["VipNo"]);
            request.vip_name = Function.RegexChar(DataConverter.ToString(dr["ReceiverName"]));
            request.platform_code = synchRequest.BillId + "XN";
            request.receiver_name = Function.RegexChar(request.vip_name);
            request.receiver_mobile = DataConverter.ToString(dr["ReceiverPhone"]);
            request.receiver_address = DataConverter.ToString(dr["Address"]);

            //电子券订单取会员对应的资料
            if (string.IsNullOrWhiteSpace(request.receiver_mobile) && string.IsNullOrWhiteSpace(request.receiver_address))
            {
                request.receiver_mobile = DataConverter.ToString(dr["VipTel1"]);
                request.receiver_name = Function.RegexChar(DataConverter.ToString(dr["VipName"]));
                request.receiver_province = "广东省";
                request.receiver_city = "广州市";
                request.receiver_district = "越秀区";
                request.receiver_address = "电子券订单";
            }
            else
            {
                // Here the address is sent as given, without the province, city and district
                // prefix that TradeUpload adds.
                request.receiver_province = DataConverter.ToString(dr["ReceiverState"]);
                request.receiver_city = DataConverter.ToString(dr["ReceiverCity"]);
                request.receiver_district = DataConverter.ToString(dr["ReceiverDistrict"]);
            }

            request.deal_datetime = DataConverter.ToDateNoNull(dr["TradeTime"].ToString());
            request.express_code = expressCode;
            request.BranchId = DataConverter.ToLong(dr["BranchId"], 0);
            var goodsList = new List<Trade_GoodsItem>();
            var payMoney = 0m;
            for (int i = 0; i < goodsDetailData.Rows.Count; i++)
            {
                var goodsDr = goodsDetailData.Rows[i];
                var SkuCode = DataConverter.ToString(goodsDr["SkuCode"]);
                var GoodsType = DataConverter.ToString(goodsDr["GoodsType"]);
                var GoodsId = DataConverter.ToString(goodsDr["GoodsId"]);
                // This is the reverse of TradeUpload's filter: only voucher rows, and only those
                // with rState 0 and a positive net quantity (Quantity minus rQuantity).
                if (GoodsType != "提货券")
                    continue;
                var Quantity = DataConverter.ToInt(goodsDr["Quantity"]) - DataConverter.ToInt(goodsDr["rQuantity"]);
                if (DataConverter.ToInt(goodsDr["rState"]) != 0 || Quantity <= 0)
                    continue;
                goodsIds.Add(GoodsId);
                var barCode = DataConverter.ToString(goodsDr["BarCode"]);
                var goodsNo = DataConverter.ToString(goodsDr["GoodsNo"]);
                if (string.IsNullOrWhiteSpace(SkuCode))
                    throw new Exception("找不到条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");
                var goodsItem = new Trade_GoodsItem();
                goodsItem.item_code = DataConverter.ToString(goodsDr["GYItem_code"]);
                if (SkuCode != "无色码")
                    goodsItem.sku_code = SkuCode;
                var DiscountPrice = DataConverter.ToDecimal(goodsDr["DiscountPrice"]);
                var UnitPrice = DataConverter.ToDecimal(goodsDr["UnitPrice"]);
                payMoney += Quantity * DiscountPrice;
                //计算总付款价格
                goodsItem.oid = synchRequest.BillId + barCode + ((int)Math.Ceiling(DiscountPrice * 100)).ToString();
                goodsItem.qty = Quantity.ToString();
                goodsItem.price = DiscountPrice.ToString();
                goodsItem.origin_price = UnitPrice.ToString();
                goodsList.Add(goodsItem);
            }
            if (goodsList == null || goodsList.Count == 0)
                return null;
            request.details = goodsList;
            request.warehouse_code = warehouseCode;//电子券仓库
            request.payments = new List<PaymentItem>();
            for (int i = 0; i < payData.Rows.Count; i++)
            {
                var payDr = payData.Rows[i];
                var PaymentID = DataConverter.ToString(payDr["PaymentID"]);
                var PayMoney = DataConverter.ToDecimal(payDr["PayMoney"]);
                var PaymentItem = new PaymentItem();
                if (PaymentID == "WeixinPay")
                    PaymentItem.pay_type_code = "weixin";
                else if (PaymentID == "GiftCardPay")
                    PaymentItem.pay_type_code = "giftcard";
                else
                    PaymentItem.pay_type_code = "QTZF";
                //给指定付款方式支付赠品券
                if (payMoney < PayMoney)
                {
                    PayMoney = payMoney;
                    payMoney = 0;
                }
                else
                {
                    payMoney = payMoney - PayMoney;
                }
                PaymentItem.payment = PayMoney;
                PaymentItem.paytime = Function.GetTimestamp(DataConverter.ToDateNoNull(dr["PayTime"].ToString()), 1);
                request.payments.Add(PaymentItem);
                // The loop stops once the voucher total is covered, so later payment rows are not
                // sent.
                if (payMoney == 0)
                {
                    break;
                }
            }

            var result = RequestUtility.PostGetJson<GyJsonResult>(request);
            // This uses the same write-back and status update as TradeUpload. The ids here come
            // from voucher rows, while TradeUpload's come from non-voucher rows.
            if (!string.IsNullOrWhiteSpace(result.code))
                UpdateXsCode(result.code, synchRequest.BillId, goodsIds);

            //update EcTrade status
            var DbHelper = new SQLHelper();
            if (result.success)
                DbHelper.ExecuteNonQuery("UPDATE dbo.EcTrade SET [Status] = 'SELLER_HAS_PROCESSED' WHERE [Status] = 'WAIT_SELLER_SEND_GOODS' AND TradeId = @TradeId", new { TradeId = synchRequest.BillId });
            return result;
        }

        /// <summary>
        /// 推拿返回单号至康雷系统
        /// </summary>
        /// <param name="xxcode"></param>
        /// <param name="itemNo"></param>
        /// <param name="GoodsIds"></param>
        private void UpdateXsCode(string xxcode, string itemNo, List<string> GoodsIds)
        {
            var sbStr = new StringBuilder();
            // The goods ids go into a temporary table built by CreateTmpTableByString. Only detail
            // rows of this trade whose GoodsId appears in that table receive the code.
            new SQLHelper().TryOpen(sqlHelper =>
            {
                var idTable = sqlHelper.CreateTmpTableByString(GoodsIds);
                sbStr.Length = 0;
                sbStr.AppendLine("UPDATE ECTradeDetail SET xxCode = @xxCode");
                sbStr.AppendLine("WHERE GoodsId IN(SELECT ID FROM " + idTable + ") AND TradeId = @TradeId");
                sqlHelper.ExecuteNonQuery(sbStr.ToString(), new { xxCode = xxcode, TradeId = itemNo });
            });
        }
    }
}
