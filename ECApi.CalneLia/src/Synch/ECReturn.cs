/*
 * Pushes a return bill as one or more return orders, then marks each returned goods line as
 * refunded on the remote side. Upload first requires a successful TradeOrders entry in
 * GYAPIBillLog for the bill's TradeId; without one it fails before posting anything. For Type 2
 * bills, the detail rows are grouped by xxCode, and each group becomes its own
 * TradeReturnAddRequest with item lines and a single refund entry. Afterwards, for any Type, one
 * TradeReturnUpdateRequest with refund_state 2 is posted per detail row. The result fails with the
 * message of the first refused return post and carries every returned code, joined by commas.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.CalneLia.Entities;
using ECApi.CalneLia.Entities.Request;
using ECApi.CalneLia.Entities.Request.Trade;
using ECApi.CalneLia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;

namespace ECApi.CalneLia.Synch
{
    public class ECReturn : ISynch
    {
        /// <summary>
        /// Always throws NotSupportedException; only upload is handled.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();
            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");
            string checkResult = BillVerifyHelper.CheckMainInfo(dtMain, string.Empty, "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(checkResult))
            {
                result.IsSuccess = false;
                result.errorDesc = checkResult;
                return result;
            }
            DataTable dtGoodsDetail = synchRequest.GetData<DataTable>("GoodsDetailData");
            // Unlike the dispatch-bill push, no rState filter is applied here, so every detail row
            // is used both for return lines and for the later refund-state updates.
            ECApiUtils.CheckGoodsInfo(dtGoodsDetail);

        
            DataRow dr = dtMain.Rows[0];

            string gyVipCode = "";
            DataTable dtEcVip = synchRequest.GetData<DataTable>("EcVipData");
            // Only the first EcVipData row's GYVipCode is read, and it is used as vip_code only
            // when the member-shop option is on.
            if (dtEcVip!=null && dtEcVip.Rows.Count > 0)
            {
                var drEcVip = dtEcVip.Rows[0];
                gyVipCode = drEcVip["GYVipCode"].ToString();
            }

            long type = dr["Type"].ToLong();
            var tradeId = dr["TradeId"].ToString();

            string code = "";
            GyJsonResult failed = null;
            // Counts log rows that record a successful upload of this trade under module
            // TradeOrders. Zero means the order never reached the remote side, so the method fails
            // here and posts neither return orders nor refund-state updates.
            var sql = "SELECT COUNT(1) FROM GYAPIBillLog WHERE ModuleId=@ModuleId AND ItemNo=@ItemNo AND IsSuccee = 1 AND PlatformType='管易'";
            var pars = new ComradeSoft.SqlClient.SqlParameterList();
            pars.Add("ModuleId", "TradeOrders");
            pars.Add("ItemNo", tradeId);
            var check = new ComradeSoft.SqlClient.SQLHelper().ExecuteScalar_Int(sql, pars);
            if (check==0)
            {
                result.IsSuccess = false;
                result.errorDesc = "404系统跳过-网售订单未上传";
                return result;
            }

            // Any other Type posts no return order but still falls through to the refund-state
            // updates. With no failure recorded, it ends as success carrying the skip text.
            if (type == 2)//包含退货退款
            {
                // Takes the distinct xxCode values and builds one return request per value: detail
                // rows with xxCode A, A, B produce two requests, the first with two item lines.
                DataTable dtGoodsDetailXX = dtGoodsDetail.DefaultView.ToTable(true, new string[] { "xxCode" });
                long branchId = dr["BranchId"].ToLong();
                bool useVip = ECApiUtils.GetGyOptionBoolByBranchId("订单同步到会员店铺", branchId);
                string defaultStockInCode = ECApiUtils.GetGyOptionByBranchId("费用订单-仓库code", branchId);
                string defaultShop_code = ECApiUtils.GetGyOptionByBranchId("会员店铺", branchId);
                string defaultstockin_type = ECApiUtils.GetGyOptionByBranchId("退货类型", branchId);
                
                string remark = dr["Remark"].ToString();
                string reason = dr["Reason"].ToString();
                string vipName = dr["VipName"].ToString();
                string drReturnUnitCode = dr["GyReturnUnitCode"].ToString();
                // A bill-level GyReturnUnitCode overrides the warehouse code configured for the
                // branch.
                if (!string.IsNullOrWhiteSpace(drReturnUnitCode)) defaultStockInCode = drReturnUnitCode;
                decimal totalAmt = dr["ReturnAmount"].ToDecimal();
                foreach (DataRow drXX in dtGoodsDetailXX.Rows)
                {
                    string xxCode = drXX["xxCode"].ToString();

                    TradeReturnAddRequest request = new TradeReturnAddRequest();
                    request.BranchId = branchId;
                    if (useVip)
                    {
                        request.shop_code = defaultShop_code;
                        request.vip_code = gyVipCode;
                    }
                    else
                    {
                        request.shop_code = dr["gyCustCode"].ToString();
                        request.vip_code = dr["VipNo"].ToString();
                    }

                    // Throwing here aborts the loop after any earlier groups have already been
                    // posted.
                    if (string.IsNullOrWhiteSpace(request.shop_code)) throw new Exception("找不到对应管易店铺");
                    request.type_code = defaultstockin_type;
                    request.note = $"退款退货单推送：{synchRequest.BillId};订单编号：{ tradeId};单据备注：{ remark }";
                    request.BillId = synchRequest.BillId;
                    // trade_code is left unset for a group whose xxCode is blank, and that group
                    // is still posted.
                    if (!string.IsNullOrWhiteSpace(xxCode))
                        request.trade_code = xxCode;
                    request.trade_platform_code = tradeId;
                    request.warehousein_code = defaultStockInCode;
                    request.receiver_name = vipName.RegexChar();

                    request.receiver_phone = dr["ReceiverPhone"].ToString();
                    request.receiver_province = dr["ReceiverState"].ToString();
                    request.receiver_city = dr["ReceiverCity"].ToString();
                    request.receiver_district = dr["ReceiverDistrict"].ToString();
                    request.receiver_address = dr["ReceiverAddress"].ToString();
                    List<RefundGoodsItem> item_detail = new List<RefundGoodsItem>();
                    for (int i = 0; i < dtGoodsDetail.Rows.Count; i++)
                    {
                        DataRow drDetail = dtGoodsDetail.Rows[i];
                        string itemxxCode = drDetail["xxCode"].ToString();

                        if (itemxxCode!= xxCode) continue;
                        
                        string gyItemCode = drDetail["GYItem_code"].ToString();
                        string skuCode = drDetail["SkuCode"].ToString();
                        string barCode = drDetail["BarCode"].ToString();
                        string goodsNo = drDetail["GoodsNo"].ToString();
                        if (string.IsNullOrWhiteSpace(skuCode)) throw new Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");
                        RefundGoodsItem detailItem = new RefundGoodsItem();
                        detailItem.item_code = gyItemCode;
                        if(skuCode!= "无色码")
                            detailItem.sku_code = skuCode;
                        int quantity = drDetail["Quantity"].ToInt();
                        decimal unitPrice = drDetail["UnitPrice"].ToDecimal();
                        decimal discountPrice = drDetail["DiscountPrice"].ToDecimal();
                        detailItem.qty = quantity.ToString();
                        detailItem.originPrice = unitPrice.ToString();
                        detailItem.price = discountPrice.ToString();
                        detailItem.amount = (unitPrice * quantity).ToString();
                        detailItem.amountAfter = (discountPrice * quantity).ToString();
                        // This is the value that stays in amount: the per-unit discount times
                        // quantity. UnitPrice 100, DiscountPrice 80 and Quantity 2 give
                        // originPrice 100, price 80, amountAfter 160 and amount 40.
                        detailItem.amount = ((unitPrice- discountPrice) * quantity).ToString();
                        item_detail.Add(detailItem);
                    }

                    request.item_detail = item_detail;
                    request.refund_detail = new List<RefundItem>();
                    RefundItem drefund = new RefundItem();
                    drefund.pay_type_code = "weixin";
                    // Each group's refund entry carries the bill's whole ReturnAmount, not a share
                    // split by group.
                    drefund.payment = totalAmt;
                    // ReturnTime goes through ToDateNoNull and is sent in yyyy-MM-dd HH:mm:ss
                    // form.
                    drefund.pay_time = dr["ReturnTime"].ToString().ToDateNoNull().ToString("yyyy-MM-dd HH:mm:ss");
                    request.refund_detail.Add(drefund);

                    var result2 = RequestUtility.PostGetJson<GyJsonResult>(request);
                    // The first refused post decides the result, whatever later groups answer.
                    if (!result2.success && failed == null) failed = result2;
                    // Codes are joined in group order, so R1 then R2 gives R1,R2; a refused post
                    // still adds its code.
                    if (code == "") code = result2.code;
                    else code += "," + result2.code;
                }
            }
            else
            {
                result.errorDesc = "仅退款跳过";
            }

            // Refund-state updates run for every goods row regardless of Type; errors here are
            // swallowed and never change the result.
            try
            {
                List<GoodsBarCodeBatchItem> goodsItems = new List<GoodsBarCodeBatchItem>();
                for (int i = 0; i < dtGoodsDetail.Rows.Count; i++)
                {
                    DataRow drDetail = dtGoodsDetail.Rows[i];
                    string gyItemCode = drDetail["GYItem_code"].ToString();
                    string skuCode = drDetail["SkuCode"].ToString();
                    string barCode = drDetail["BarCode"].ToString();
                    string goodsNo = drDetail["GoodsNo"].ToString();
                    decimal discountPrice = drDetail["DiscountPrice"].ToDecimal();


                    var goodType = drDetail["GoodsType"].ToString();
                    TradeReturnUpdateRequest request = new TradeReturnUpdateRequest();
                    request.BranchId = dr["BranchId"].ToLong();
                    // Lines whose goods type is the 提货券 enum member are addressed on the trade id
                    // with an XN suffix; all other lines use the plain trade id.
                    if (goodType == nameof(GoodsType.提货券))
                        request.tid = tradeId + "XN";
                    else request.tid = tradeId;
                    // The line id is rebuilt from trade id, barcode and DiscountPrice in cents
                    // rounded up: T9, 6901 and 19.995 give 1999.5, whose ceiling 2000 yields
                    // T969012000.
                    request.oid = tradeId + barCode + ((int)Math.Ceiling(discountPrice * 100)).ToString();
                    request.refund_state = 2;
                    request.BillId = synchRequest.BillId;
                    // The reply is not inspected, so these updates never affect IsSuccess or code.
                    var jsonResult = RequestUtility.PostGetJson<GyJsonResult>(request);

                }
            }
            catch (Exception ex)
            {

            }

            // A refused return post fails the upload with its message; the joined codes show
            // every group's outcome.
            result.IsSuccess = failed == null;
            // On success, errorDesc keeps whatever was set earlier: the skip text for bills whose
            // Type is not 2, otherwise nothing.
            if (failed != null) result.errorDesc = failed.errorDesc;
        
            // Stays empty when no return order was posted.
            result.code = code;
            return result;
        }
    }
}
